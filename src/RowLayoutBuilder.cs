/*
 * Computes a big number from a layout context and a bounds element by modular arithmetic over a
 * section's scale. Attach must run first to store the context. Evaluate then passes the context's
 * primary, secondary and optional values and two bound offsets to CalculateLayout, and returns the
 * first key of the layout it produces.
 */
using System;
internal class RowLayoutBuilder : Component
{
    protected internal LayoutContext Context;
    public RowLayoutBuilder()
    {
    }
    /// <summary>
    /// Removes one wrapper level only, and the cast throws if the remaining element is not a
    /// LayoutContext.
    /// </summary>
    public void Attach(Element element)
    {
        if (element is ElementWrapper2)
        {
            element = ((ElementWrapper2)element).GetInner();
        }
        Context = (LayoutContext)((object)element);
    }
    public virtual BigNumber Evaluate(Element element)
    {
        Bounds bounds = (Bounds)((object)element);
        Position position = Context.GetPrimary();
        LayoutResult layout = CalculateLayout(position.Key(), position, Context.GetSecondary(), Context.GetOptional(), bounds.hpm(), bounds.hpn());
        BigNumber result = layout.GetFirstKey().__ndca2b2123f1f54afe0c7bf99();
        return result;
    }
    private static LayoutResult CalculateLayout(Section2 section, Position position, Position basePosition, Offset rowOffset, Offset firstOffset, Offset secondOffset)
    {
        BigNumber scale = section.alpp();
        // Half the bit length of the section scale, rounded up: 5 bits give 3, and 4 give 2.
        int halfScale = (scale.BitLength() + 1) / 2;
        BigNumber rounding = BigNumber.One.ShiftLeft(halfScale);
        LayoutResult baseLayout;
        // Without a row offset, the base layout comes from the section applied to the secondary
        // position.
        if (rowOffset == null)
        {
            baseLayout = section.alpo().ApplyTo(basePosition.nnu());
        }
        else
        {
            baseLayout = rowOffset.vwv();
        }
        BigNumber rawBase = baseLayout.GetFirstKey().__ndca2b2123f1f54afe0c7bf99();
        BigNumber roundedBase = rawBase.Mod(rounding);
        // Keeps the low halfScale bits and sets bit halfScale, so the value lies in [2^h,
        // 2^(h+1)). For example, h = 3 and key 13 give 13 mod 8 = 5, then 5 + 8 = 13.
        BigNumber scaledBase = roundedBase.SetBit(halfScale);
        // Reduces mod scale twice, once after multiplying by the scaled base and once after adding
        // the base position.
        BigNumber relative = position.nnu().Multiply(scaledBase).Mod(scale).Add(basePosition.nnu()).Mod(scale);
        BigNumber rawSecond = secondOffset.vwv().GetFirstKey().__ndca2b2123f1f54afe0c7bf99();
        BigNumber roundedSecond = rawSecond.Mod(rounding);
        BigNumber scaledSecond = roundedSecond.SetBit(halfScale);
        // The section's cofactor times the relative position, mod scale.
        BigNumber remaining = section.adlb().Multiply(relative).Mod(scale);
        LayoutResult candidate = ArithmeticHelper.ScalarMulAdd(firstOffset.vwv(), scaledSecond.Multiply(remaining).Mod(scale), secondOffset.vwv(), remaining);
        // An empty combined layout counts as failure and raises an exception.
        if (candidate.IsEmpty())
        {
            throw new InvalidOperationException(StringTable.GetString2(1267745979));
        }
        LayoutResult result = candidate;
        return result;
    }
}
