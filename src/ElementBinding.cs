/*
 * Bundles an Envelope root, a NodeCursor and a HashAlgorithm settings object behind getters only,
 * and rejects a null root or settings while accepting a null cursor.
 */
using System;
using System.Text;

internal class ElementBinding
{
    private Envelope root;
    private NodeCursor cursor;
    private HashAlgorithm settings;

    public ElementBinding(Envelope root, NodeCursor cursor, HashAlgorithm settings)
    {
        // Settings is checked before root, so with both null the settings message is thrown.
        if (settings == null)
            throw new NullReferenceException(StringTable.GetString2(1267790487));
        if (root == null)
            throw new NullReferenceException(StringTable.GetString2(1267790447));
        this.root = root;
        this.cursor = cursor;
        this.settings = settings;
    }

    public NodeCursor GetCursor()
    {
        return cursor;
    }

    public Envelope GetRootElement()
    {
        return root;
    }

    public HashAlgorithm GetSettings()
    {
        return settings;
    }

    public object Clone()
    {
        // The new binding holds the same three references, so the objects are shared, not copied.
        return new ElementBinding(GetRootElement(), GetCursor(), GetSettings());
    }

    public override string ToString()
    {
        // A null cursor appends nothing after its label.
        StringBuilder builder = new StringBuilder(StringTable.GetString2(1267790412));
        builder.Append(StringTable.GetString2(1267791697)).Append(GetRootElement()).Append('\n');
        builder.Append(StringTable.GetString2(1267790373)).Append(GetCursor()).Append('\n');
        builder.Append(StringTable.GetString2(1267791674)).Append(GetSettings()).Append(StringTable.GetString2(1267791653));
        return builder.ToString();
    }
}
