/*
 * Represents a layout element that keeps primary and secondary start and end coordinates in its
 * Properties and owns child ElementLayout objects. Lengths are derived as end minus start, and
 * setting a length keeps the start unless the length is negative. Children get this block as
 * Parent and can be ordered by flags. WriteTo serializes the block's markers, properties and every
 * child recursively into a StringBuilder.
 */
using System;
using System.Text;

internal sealed class LayoutBlock : ElementLayout
{
    internal LayoutBlock() : base(default(ElementKind4))
    {
    }
    /// <summary>
    /// Orders ascending by the uint GetFlags of each item, with both items read as ElementLayout.
    /// </summary>
    private static int CompareByFlags(FormatBase2 first, FormatBase2 second)
    {
        uint num = (first as ElementLayout).GetFlags();
        int result = num.CompareTo((second as ElementLayout).GetFlags());
        return result;
    }
    public int PrimaryStart()
    {
        int result = this.Properties[FieldIndex.kyb].aibz();
        return result;
    }
    public void SetPrimaryStart(int value)
    {
        this.Properties[FieldIndex.kyb].kzi(value);
    }
    public int PrimaryEnd()
    {
        int result = this.Properties[FieldIndex.kyd].aibz();
        return result;
    }
    public void SetPrimaryEnd(int value)
    {
        this.Properties[FieldIndex.kyd].kzi(value);
    }
    public int SecondaryStart()
    {
        int result = this.Properties[FieldIndex.kyc].aibz();
        return result;
    }
    public void SetSecondaryStart(int value)
    {
        this.Properties[FieldIndex.kyc].kzi(value);
    }
    public int SecondaryEnd()
    {
        int result = this.Properties[FieldIndex.kye].aibz();
        return result;
    }
    public void SetSecondaryEnd(int value)
    {
        this.Properties[FieldIndex.kye].kzi(value);
    }
    public int PrimaryLength()
    {
        int result = this.PrimaryEnd() - this.PrimaryStart();
        return result;
    }
    /// <summary>
    /// A negative length grows the span backwards from the current start: start 10 with length -5
    /// gives start 5 and end 10, while start 10 with length 20 gives end 30. The old end is always
    /// discarded.
    /// </summary>
    public void SetPrimaryLength(int length)
    {
        bool flag = length < 0;
        if (flag)
        {
            this.SetPrimaryStart(this.PrimaryStart() + length);
            length = -length;
        }
        this.SetPrimaryEnd(this.PrimaryStart() + length);
    }
    public int SecondaryLength()
    {
        int result = this.SecondaryEnd() - this.SecondaryStart();
        return result;
    }
    /// <summary>
    /// Applies the same rule as SetPrimaryLength to the secondary pair.
    /// </summary>
    public void SetSecondaryLength(int length)
    {
        bool flag = length < 0;
        if (flag)
        {
            this.SetSecondaryStart(this.SecondaryStart() + length);
            length = -length;
        }
        this.SetSecondaryEnd(this.SecondaryStart() + length);
    }
    /// <summary>
    /// Every child created or attached through this class gets this block as Parent before it is
    /// added.
    /// </summary>
    internal void AttachChild(ElementLayout child)
    {
        child.Parent = this;
        this.pir(child);
    }
    public ElementLayout CreateChild(ElementKind4 kind)
    {
        ElementLayout layout = new ElementLayout(kind);
        this.AttachChild(layout);
        return layout;
    }
    /// <summary>
    /// Produces a new, empty LayoutBlock attached as a child of this one; none of this block's
    /// coordinates or children are copied.
    /// </summary>
    public LayoutBlock Clone()
    {
        LayoutBlock block = new LayoutBlock();
        this.AttachChild(block);
        return block;
    }
    public void SortChildren()
    {
        this.piq.Sort(new Comparison<FormatBase2>(LayoutBlock.CompareByFlags));
    }
    internal override void WriteTo(CommandSink sink, StringBuilder builder)
    {
        // A block for which pir() returns 0 writes nothing at all, not even its opening markers.
        bool flag = this.pir() == 0;
        if (!flag)
        {
            ConfigOption.qvk.AppendTo(builder);
            ConfigOption.qle.AppendTo(builder);
            ConfigOption.qvk.AppendTo(builder);
            ConfigOption.qpm.AppendTo(builder);
            ConfigOption.qlv.AppendTo(builder);
            // Only a block without a parent emits WriteLayout, so nested blocks never repeat it.
            bool flag2 = !this.HasParent();
            if (flag2)
            {
                this.WriteLayout(builder);
            }
            this.GetProperties().vmf(builder);
            builder.Append('\n');
            foreach (ElementLayout layout in this.piq)
            {
                layout.WriteTo(sink, builder);
            }
            // The two closing qvl markers follow all children, so each nested block's output sits
            // inside its parent's.
            ConfigOption.qvl.AppendTo(builder);
            ConfigOption.qvl.AppendTo(builder);
            builder.Append('\n');
        }
    }
}
