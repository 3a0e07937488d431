/*
 * Holds BodyPart items of the Footer element kind, looked up by FooterKind, and allows at most one
 * item per kind.
 */
using System;
using System.Linq;

internal sealed class TypedNodeCollection : TypedList<BodyPart>
{
    internal TypedNodeCollection(TreeNode owner)
        : base(owner, new ElementKind2[] { ElementKind2.Footer })
    {
    }

    public BodyPart this[FooterKind kind]
    {
        get
        {
            // Returns null when no item has that kind.
            BodyPart part = this.FirstOrDefault(item => object.Equals(item.GetFooterKind(), kind));
            return part;
        }
    }

    protected override void InsertItem(int index, TreeNode item)
    {
        // A second item of a kind already present throws InvalidOperationException before anything
        // is inserted.
        if (this[(item as BodyPart).GetFooterKind()] != null)
        {
            throw new InvalidOperationException(StringTable.GetString2(1267805823));
        }
        base.InsertItem(index, item);
    }
}
