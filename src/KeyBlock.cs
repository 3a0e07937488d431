/*
 * Represents a seven-part structure with two optional slots, parsed from an ArgumentList and
 * written back in the same order. The sequence constructor decides whether the optional binding is
 * present from the type of the fourth element, and treats any element after the trailer as the
 * optional tail. ToAsn1Object wraps the binding under tag 0 and the tail under tag 1, leaving the
 * other five parts untagged.
 */
using System;
using System.Collections;

internal sealed class KeyBlock : Expression
{
    private CountValue header;
    private KeyValueEntry identifier;
    private AlgorithmParameters publicMaterial;
    private Annotation optionalBinding;
    private AlgorithmParameters secondaryMaterial;
    private ByteSource trailer;
    private Annotation optionalTail;

    public KeyBlock(CountValue header, KeyValueEntry identifier, AlgorithmParameters publicMaterial, Annotation optionalBinding, AlgorithmParameters secondaryMaterial, ByteSource trailer, Annotation optionalTail)
    {
        this.header = header;
        this.identifier = identifier;
        this.publicMaterial = publicMaterial;
        this.optionalBinding = optionalBinding;
        this.secondaryMaterial = secondaryMaterial;
        this.trailer = trailer;
        this.optionalTail = optionalTail;
    }

    public KeyBlock(ArgumentList sequence)
    {
        IEnumerator items = sequence.GetEnumerator();
        items.MoveNext();
        // The header is cast directly, so a first element of any other type throws
        // InvalidCastException instead of being converted.
        this.header = (CountValue)items.Current;
        items.MoveNext();
        this.identifier = KeyValueEntry.FromObject(items.Current);
        items.MoveNext();
        this.publicMaterial = AlgorithmParameters.GetInstance(items.Current);
        items.MoveNext();
        // The fourth element decides the layout: an ExternalRef is the binding and the secondary
        // material follows it, while anything else is the secondary material itself. A
        // five-element sequence has neither optional part and a seven-element one has both; with
        // six elements, the type of this element decides whether the binding or the tail is
        // present.
        object next = items.Current;
        if (next is ExternalRef)
        {
            this.optionalBinding = Annotation.CreateSet((ExternalRef)next, false);
            items.MoveNext();
            this.secondaryMaterial = AlgorithmParameters.GetInstance(items.Current);
        }
        else
        {
            this.optionalBinding = null;
            this.secondaryMaterial = AlgorithmParameters.GetInstance(next);
        }

        items.MoveNext();
        this.trailer = ByteSource.GetInstance(items.Current);
        if (items.MoveNext())
        {
            this.optionalTail = Annotation.CreateSet((ExternalRef)items.Current, false);
        }
        else
        {
            this.optionalTail = null;
        }
    }

    /// <summary>
    /// Returns an existing KeyBlock unchanged and parses an ArgumentList; anything else throws,
    /// with its runtime type name in the message.
    /// </summary>
    public static KeyBlock FromObject(object obj)
    {
        KeyBlock result;
        if (obj is KeyBlock)
        {
            result = (KeyBlock)obj;
        }
        else if (obj is ArgumentList)
        {
            result = new KeyBlock((ArgumentList)obj);
        }
        else
        {
            throw new ArgumentException(StringTable.GetString2(1267940969) + obj.GetType().FullName, StringTable.GetString2(1267989180));
        }

        return result;
    }

    public CountValue GetHeader()
    {
        return this.header;
    }

    public KeyValueEntry GetIdentifier()
    {
        return this.identifier;
    }

    public Annotation GetOptionalBinding()
    {
        return this.optionalBinding;
    }

    public AlgorithmParameters GetPublicMaterial()
    {
        return this.publicMaterial;
    }

    public ByteSource GetTrailer()
    {
        return this.trailer;
    }

    public AlgorithmParameters GetSecondaryMaterial()
    {
        return this.secondaryMaterial;
    }

    public Annotation GetOptionalTail()
    {
        return this.optionalTail;
    }

    public override Node2 ToAsn1Object()
    {
        NodeCollection2 collection = new NodeCollection2(new Expression[] { this.header, this.identifier, this.publicMaterial });
        if (this.optionalBinding != null)
        {
            collection.Add(new Expression[] { new Descriptor(false, 0, this.optionalBinding) });
        }

        collection.Add(new Expression[] { this.secondaryMaterial, this.trailer });
        if (this.optionalTail != null)
        {
            collection.Add(new Expression[] { new Descriptor(false, 1, this.optionalTail) });
        }

        return new NodeWrapper(collection);
    }
}
