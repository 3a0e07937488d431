using System;
internal class RowLayoutBuilder : Component
{
    protected internal LayoutContext Context;
    public RowLayoutBuilder()
    {
    }
    /// <summary>
    /// A wrapper is unwrapped first; anything that is not a LayoutContext fails the cast with an
    /// exception.
    /// </summary>
    public void Attach(Element element)
    {
        if (element is ElementWrapper2)
        {
            element = ((ElementWrapper2)element).alae();
        }
        Context = (LayoutContext)((object)element);
    }
    public virtual BigNumber Evaluate(Element element)
    {
        Bounds bounds = (Bounds)((object)element);
        Position position = Context.aefh();
        LayoutResult layout = CalculateLayout(position.ahzd(), position, Context.aefi(), Context.alvk(), bounds.hpm(), bounds.hpn());
        BigNumber result = layout.ajup().__ndca2b2123f1f54afe0c7bf99();
        return result;
    }
    private static LayoutResult CalculateLayout(Section2 section, Position position, Position basePosition, Offset rowOffset, Offset firstOffset, Offset secondOffset)
    {
        BigNumber scale = section.alpp();
        // Half the section scale, rounded up: a scale of 5 gives 3, and 4 gives 2.
        int halfScale = (scale.xku() + 1) / 2;
        BigNumber rounding = BigNumber.xjy.aknx(halfScale);
        LayoutResult baseLayout;
        // Without a row offset, the base layout comes from the section at the base position.
        if (rowOffset == null)
        {
            baseLayout = section.alpo().__n9f4fb6172d437f6a6c17cb41(basePosition.nnu());
        }
        else
        {
            baseLayout = rowOffset.vwv();
        }
        BigNumber rawBase = baseLayout.ajup().__ndca2b2123f1f54afe0c7bf99();
        BigNumber roundedBase = rawBase.xla(rounding);
        BigNumber scaledBase = roundedBase.xkw(halfScale);
        // Divides by scale twice, once after subtracting the scaled base and once after adding the
        // base position.
        BigNumber relative = position.nnu().xlc(scaledBase).xla(scale).xkt(basePosition.nnu()).xla(scale);
        BigNumber rawSecond = secondOffset.vwv().ajup().__ndca2b2123f1f54afe0c7bf99();
        BigNumber roundedSecond = rawSecond.xla(rounding);
        BigNumber scaledSecond = roundedSecond.xkw(halfScale);
        // The space left in the section after the relative position, in scaled units.
        BigNumber remaining = section.adlb().xlc(relative).xla(scale);
        LayoutResult candidate = ArithmeticHelper.iql(firstOffset.vwv(), scaledSecond.xlc(remaining).xla(scale), secondOffset.vwv(), remaining);
        // An invalid candidate throws instead of returning a layout.
        if (candidate.ajuq())
        {
            throw new InvalidOperationException(StringTable.GetString2(1267745979));
        }
        LayoutResult result = candidate;
        return result;
    }
}
