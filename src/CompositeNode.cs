/// <summary>
/// Node made of a left item, a right item and an optional extra item.
/// </summary>
internal sealed class CompositeNode : Expression
{
    #region Fields

    private readonly Expression2 m_left;
    private readonly Node2 m_right;
    private readonly Annotation m_extra;

    #endregion Fields

    #region Constructors

    public CompositeNode(Expression2 left, Node2 right)
    {
        m_left = left;
        m_right = right;
        m_extra = null;
    }

    public CompositeNode(Expression2 left, Node2 right, Annotation extra)
    {
        m_left = left;
        m_right = right;
        m_extra = extra;
    }

    /// <summary>
    /// construct from an argument list
    /// </summary>
    /// <param name="args">left item, descriptor and optional extra item</param>
    public CompositeNode(ArgumentList args)
    {
        m_left = (Expression2)args[0];
        m_right = ((Descriptor)args[1]).GetObject();
        // The extra item is taken only when exactly three arguments are given; otherwise it stays
        // null.
        if (args.GetCount() == 3)
        {
            m_extra = (Annotation)args[2];
        }
    }

    #endregion Constructors

    #region Methods

    public Expression2 GetLeftItem()
    {
        return m_left;
    }

    public Node2 GetRightItem()
    {
        return m_right;
    }

    public Annotation GetExtraItem()
    {
        return m_extra;
    }

    public override Node2 ToAsn1Object()
    {
        // The right item is wrapped in a Descriptor with 0 when built, the reverse of the
        // unwrapping in the argument list constructor.
        NodeCollection2 items = new NodeCollection2(new Expression[] { m_left, new Descriptor(0, (Expression)m_right) });
        // The extra item is added only when present, so a built node has two or three items.
        if (m_extra != null)
        {
            items.Add(new Expression[] { m_extra });
        }

        return new NodeWrapper(items);
    }

    #endregion Methods
}
