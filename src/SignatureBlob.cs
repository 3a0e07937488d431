/*
 * Holds a required FixedRecord identifier and an optional SignerHandle. It can be built directly
 * or parsed from an ArgumentList, and it encodes as a sequence of the identifier followed by the
 * parameters under tag 0 when they are present.
 */
using System;

internal sealed class SignatureBlob : Expression
{
    private readonly FixedRecord identifier;

    private readonly SignerHandle parameters;

    public SignatureBlob(FixedRecord identifier, SignerHandle parameters)
    {
        // Only the identifier is required; a null parameters value means the encoded sequence
        // holds just one element.
        bool noIdentifier = identifier == null;
        if (noIdentifier) {
            throw new ArgumentNullException(StringTable.GetString2(1267927414));
        }

        this.identifier = identifier;
        this.parameters = parameters;
    }

    private SignatureBlob(ArgumentList arguments)
    {
        identifier = new FixedRecord(TypeTag2.afvc(arguments[0]));
        // Parameters are read only when the list has exactly two elements, so a one-element list
        // leaves them null.
        bool hasParameters = arguments.GetCount() == 2;
        if (hasParameters) {
            parameters = SignerHandle.FromNode((ExternalRef)(object)arguments[1], true);
        }
    }

    public static SignatureBlob Parse(ExternalRef node, bool explicitTag)
    {
        SignatureBlob blob = Parse(ArgumentList.GetInstance(node, explicitTag));
        return blob;
    }

    public static SignatureBlob Parse(object value)
    {
        // A null value passes through and is returned as null; an existing blob is returned
        // unchanged rather than copied.
        bool passThrough = value == null || value is SignatureBlob;
        SignatureBlob blob;
        if (passThrough) {
            blob = (SignatureBlob)value;
        } else {
            bool isList = value is ArgumentList;
            if (isList) {
                blob = new SignatureBlob((ArgumentList)value);
            } else {
                // The exception message names the type that was rejected.
                throw new ArgumentException(StringTable.GetString2(1267940913) + value.GetType().Name, StringTable.GetString2(1267927395));
            }
        }

        return blob;
    }

    public FixedRecord Identifier()
    {
        FixedRecord result = identifier;
        return result;
    }

    public SignerHandle Parameters()
    {
        SignerHandle result = parameters;
        return result;
    }

    public override Node2 ToAsn1Object()
    {
        NodeCollection2 items = new NodeCollection2(new Expression[] {
            identifier
        });
        bool hasParameters = parameters != null;
        if (hasParameters) {
            // Descriptor(true, 0, ...) places the parameters as the second element, under tag 0.
            items.Add(new Expression[] {
                new Descriptor(true, 0, parameters)
            });
        }

        Node2 node = new NodeWrapper(items);
        return node;
    }
}
