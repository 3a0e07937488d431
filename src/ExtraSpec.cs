/*
 * Converts the two version strings to and from a two-element sequence. The public constructor
 * wraps plain strings, while aevj either returns an existing instance or parses a sequence,
 * reading the LDS version first and the Unicode version second.
 */
using System;

/// <summary>
/// The LDS version information of an ICAO travel-document security object (ICAO Doc 9303,
/// LDSVersionInfo): the LDS version and the Unicode version, both PrintableStrings.
/// </summary>
internal sealed class ExtraSpec : Expression
{
    private readonly StringLiteral ldsVersion;

    private readonly StringLiteral unicodeVersion;

    public ExtraSpec(string ldsVersion, string unicodeVersion)
    {
        this.ldsVersion = new StringLiteral(ldsVersion);
        this.unicodeVersion = new StringLiteral(unicodeVersion);
    }

    private ExtraSpec(ArgumentList arguments)
    {
        // Any other element count, including zero, throws ArgumentException with no message.
        if (arguments.GetCount() != 2)
        {
            throw new ArgumentException();
        }
        ldsVersion = StringLiteral.vdp(arguments[0]);
        unicodeVersion = StringLiteral.vdp(arguments[1]);
    }

    public static ExtraSpec aevj(object obj)
    {
        if (obj is ExtraSpec)
        {
            return (ExtraSpec)obj;
        }
        // Null throws rather than passing through as null.
        if (obj == null)
        {
            throw new ArgumentException();
        }
        return new ExtraSpec(ArgumentList.GetInstance(obj));
    }

    public string GetLdsVersion()
    {
        return ldsVersion.GetLabel();
    }

    public string GetUnicodeVersion()
    {
        return unicodeVersion.GetLabel();
    }

    public override Node2 ToAsn1Object()
    {
        // The order must match the parsing constructor: LDS version first, then Unicode version.
        return new NodeWrapper(ldsVersion, unicodeVersion);
    }
}
