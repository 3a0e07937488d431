/// <summary>
/// Creates private values and their public counterparts from group parameters. A set private length
/// wins, giving a random number with bit length-1 forced on. Otherwise the value is drawn between a
/// lower bound and a modulus minus 2, and the second overload maps it to generator^privateValue mod
/// prime.
/// </summary>
internal sealed class BigNumberFactory
{
    private BigNumberFactory()
    {
    }

    internal static readonly BigNumberFactory Instance = new BigNumberFactory();

    internal BigNumber Generate(ConfigSource parameters, EncryptionContext random)
    {
        int length = parameters.GetPrivateValueLength();
        if (length != 0)
        {
            return new BigNumber(length, random).SetBit(length - 1);
        }
        BigNumber min = BigNumber.Two;
        int minLength = parameters.GetMinimumLength();
        if (minLength != 0)
        {
            // For example, minLength 160 gives min = 2^159, which is a 160-bit lower bound.
            min = BigNumber.One.ShiftLeft(minLength - 1);
        }
        BigNumber max = parameters.GetPrime().Subtract(BigNumber.Two);
        BigNumber order = parameters.GetSubgroupOrder();
        if (order != null)
        {
            // When a subgroup order is given, it replaces the prime as the upper bound.
            max = order.Subtract(BigNumber.Two);
        }
        return BigNumberMath.CreateRandomInRange(min, max, random);
    }

    internal BigNumber Generate(ConfigSource parameters, BigNumber privateValue)
    {
        return parameters.GetGenerator().ModPow(privateValue, parameters.GetPrime());
    }
}
