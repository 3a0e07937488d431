/*
 * Holds two CountValue operands, built either from two BigNumber values or from a two-element
 * ArgumentList, and encodes them back as a NodeWrapper.
 */
using System;

internal sealed class OperandPair : Expression
{
    public OperandPair(BigNumber first, BigNumber second)
    {
        this.First = new CountValue(first);
        this.Second = new CountValue(second);
    }
    public OperandPair(ArgumentList arguments)
    {
        // Any element count other than 2 throws ArgumentException naming "seq".
        bool flag = arguments.GetCount() != 2;
        if (flag)
        {
            throw new ArgumentException(string.Empty, "seq");
        }
        this.First = CountValue.GetInstance(arguments[0]);
        this.Second = CountValue.GetInstance(arguments[1]);
    }
    public BigNumber GetFirstValue()
    {
        BigNumber result = this.First.abpl();
        return result;
    }
    public BigNumber GetSecondValue()
    {
        BigNumber result = this.Second.abpl();
        return result;
    }
    public override Node2 ToAsn1Object()
    {
        // First precedes Second, the same order the ArgumentList constructor reads them in.
        Node2 result = new NodeWrapper(new Expression[]
        {
            this.First,
            this.Second
        });
        return result;
    }
    internal CountValue First;
    internal CountValue Second;
}
