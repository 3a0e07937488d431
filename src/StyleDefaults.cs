internal abstract class StyleDefaults
{
    /// <summary>
    /// Default style identifiers, shared as fixed instances.
    /// </summary>
    public static readonly Expression2 HeadingStyle = AlgorithmIds.HeadingId;

    public static readonly Expression2 BodyStyle = AlgorithmIds.BodyId;

    protected StyleDefaults()
        : base()
    {
    }
}
