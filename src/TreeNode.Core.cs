using System;
using System.Collections;

/// <summary>
/// A node of the document tree: it belongs to one document, sits in at most one collection of its
/// parent, and knows its neighbours there.
/// </summary>
internal abstract partial class TreeNode
{
    private readonly DocumentModel document;
    private NodeCollection collection;
    private TreeNode previous;
    private TreeNode next;

    protected TreeNode(DocumentModel document)
    {
        this.document = document;
    }

    /// <summary>
    /// The document the node belongs to.
    /// </summary>
    public DocumentModel squ()
    {
        return document ?? this as DocumentModel;
    }

    public abstract ElementKind2 GetKind();

    /// <summary>
    /// The collection the node sits in, or null; set by the collection itself.
    /// </summary>
    internal NodeCollection sqs
    {
        get { return collection; }
        set { collection = value; }
    }

    public NodeCollection ajnm()
    {
        return collection;
    }

    /// <summary>
    /// The node that holds the node's collection, or null.
    /// </summary>
    public TreeNode ajnl()
    {
        return collection != null ? collection.GetOwner() : null;
    }

    /// <summary>
    /// The node before this one in its collection, or null.
    /// </summary>
    public TreeNode ajnk()
    {
        return previous;
    }

    /// <summary>
    /// The node after this one in its collection, or null.
    /// </summary>
    public TreeNode sqv()
    {
        return next;
    }

    internal void SetPreviousSibling(TreeNode value)
    {
        previous = value;
    }

    internal void SetNextSibling(TreeNode value)
    {
        next = value;
    }

    /// <summary>
    /// Takes the node out of the collection it sits in (value is null), so that it can go into
    /// another.
    /// </summary>
    internal void squ(NodeCollection value)
    {
        if (collection != null && !ReferenceEquals(collection, value))
            ((IList)collection).Remove(this);
    }

    /// <summary>
    /// The range of the node: from its start to its end.
    /// </summary>
    public SyntaxQueryResult sqt()
    {
        return new SyntaxQueryResult(new ReferenceResolver(this, MatchOutcome.Start), new ReferenceResolver(this, MatchOutcome.End));
    }

    /// <summary>
    /// A copy of the node in the same document; deep copies the children too.
    /// </summary>
    protected abstract TreeNode CloneCore(bool deep);

    /// <summary>
    /// A copy of the node for the target document of the context.
    /// </summary>
    internal abstract TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep);

    /// <summary>
    /// Inserts node at the start or the end of this node (as resolver says) and returns the
    /// range of what was inserted. A node of this node's own level goes before or after it in its
    /// collection; nodes that belong inside are placed by the overrides.
    /// </summary>
    internal virtual SyntaxQueryResult WrapInGroup(TreeNode node, ReferenceResolver resolver)
    {
        if (collection == null)
            throw new InvalidOperationException();
        node.squ((NodeCollection)null);
        int index = ((IList)collection).IndexOf(this);
        if (resolver.GetRefMode() != MatchOutcome.Start)
            index++;
        ((IList)collection).Insert(index, node);
        return node.sqt();
    }

    /// <summary>
    /// Inserts a node that this node cannot hold: it goes before or after this node's parent,
    /// which passes it on upwards until a level takes it.
    /// </summary>
    internal SyntaxQueryResult squ(TreeNode node, ReferenceResolver resolver)
    {
        TreeNode parent = ajnl();
        if (parent == null)
            throw new InvalidOperationException();
        return parent.WrapInGroup(node, new ReferenceResolver(parent, resolver.GetRefMode() == MatchOutcome.Start ? MatchOutcome.Start : MatchOutcome.End));
    }

    DocumentModel IQueryExecutor.Prepare()
    {
        return squ();
    }

    /// <summary>
    /// A node resolves the inherited values of the formats it owns; where a node does not say
    /// otherwise, nothing is inherited.
    /// </summary>
    T IQueryExecutor.Execute<T>(FormatBase format, PropertyResolver<T> resolver, object[] arguments)
    {
        return ResolveFormat(format, resolver, arguments);
    }

    bool? IQueryExecutor.Execute(FormatBase format, PropertyResolver<bool?> resolver, object[] arguments)
    {
        return ResolveFormat(format, resolver, arguments);
    }

    internal virtual T ResolveFormat<T>(FormatBase format, PropertyResolver<T> resolver, object[] arguments)
    {
        return default(T);
    }
}
