/*
 * Holds a version, an algorithm and a nonce, and encodes them in that order as a SyntaxGroup.
 */
using System;

internal sealed class ProtectionInfo : Expression
{
    private CountValue version;
    private AlgorithmParameters algorithm;
    private DataSource nonce;

    public ProtectionInfo(AlgorithmParameters algorithm, DataSource nonce)
    {
        // Instances built from parts always carry version 0.
        version = new CountValue(0);
        this.algorithm = algorithm;
        this.nonce = nonce;
    }

    public ProtectionInfo(ArgumentList sequence)
    {
        // Reads elements 0 to 2 by position, and the first must already be a CountValue.
        version = (CountValue)sequence[0];
        algorithm = AlgorithmParameters.GetInstance(sequence[1]);
        nonce = DataSource.GetInstance(sequence[2]);
    }

    public static ProtectionInfo FromParameters(ExternalRef reference, bool explicitly)
    {
        // Reads the tagged reference as an ArgumentList, explicitly or implicitly as given, and
        // then parses it with FromObject.
        return FromObject(ArgumentList.GetInstance(reference, explicitly));
    }

    public static ProtectionInfo FromObject(object obj)
    {
        if (obj == null || obj is ProtectionInfo)
        {
            return (ProtectionInfo)obj;
        }
        if (obj is ArgumentList)
        {
            return new ProtectionInfo((ArgumentList)obj);
        }
        throw new ArgumentException(StringTable.GetString2(1267941263) + obj.GetType().Name);
    }

    public CountValue GetVersion()
    {
        return version;
    }

    public AlgorithmParameters GetAlgorithm()
    {
        return algorithm;
    }

    public DataSource GetNonce()
    {
        return nonce;
    }

    public override Node2 ToAsn1Object()
    {
        return new SyntaxGroup(new Expression[] { version, algorithm, nonce });
    }
}
