/// <summary>
/// Exposes two static read-only Expression2 values copied from AlgorithmIds lookup keys.
/// </summary>
internal abstract class StyleDefaults
{
    public static readonly Expression2 HeadingStyle = AlgorithmIds.LookupKey051;

    public static readonly Expression2 BodyStyle = AlgorithmIds.LookupKey077;

    protected StyleDefaults()
        : base()
    {
    }
}
