/*
 * A document tree cell whose content lives in a GroupList created with this cell and the
 * Paragraph, Table and ContentRun kinds. The cell also has a BorderFormat fill and row and column
 * spans of at least one. The fill is linked back to the cell through tui, which SetFill keeps
 * current when the fill is replaced. Clones copy the fill and spans and, when deep, every child.
 * Property queries are answered by the table reached through the owner, or give default(T1) when
 * there is none.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Windows.Media.Effects;

internal sealed partial class Cell5 : TreeNode, IChildContainer, IQueryExecutor
{
    private readonly GroupList hhg;
    private BorderFormat fill;
    private int columnSpan;
    private int rowSpan;

    /// <summary>
    /// The spans go through their setters, so both start at 1 and pass the range check.
    /// </summary>
    public Cell5(DocumentModel document) : base(document)
    {
        this.hhg = new GroupList(this, new ElementKind2[]
        {
            ElementKind2.Paragraph,
            ElementKind2.Table,
            ElementKind2.ContentRun
        });
        this.SetFill(new BorderFormat());
        this.ColumnSpan = 1;
        this.RowSpan = 1;
    }

    /// <summary>
    /// Each child is added to the GroupList in the order given.
    /// </summary>
    public Cell5(DocumentModel document, params ChainNode[] children) : this(document)
    {
        foreach (ChainNode item in children)
        {
            this.GetChildren().Add(item);
        }
    }

    public Cell5(DocumentModel document, IEnumerable<ChainNode> children) : this(document)
    {
        foreach (ChainNode item in children)
        {
            this.GetChildren().Add(item);
        }
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.Cell;
    }

    public CellElement GetOwner()
    {
        return this.ajnl() as CellElement;
    }

    /// <summary>
    /// Null when the cell has no CellElement owner or when the owner's aivx returns null.
    /// </summary>
    internal TableElement2 GetProvider()
    {
        TableElement2 result;
        if (this.GetOwner() != null && this.GetOwner().aivx() != null)
        {
            result = this.GetOwner().aivx();
        }
        else
        {
            result = null;
        }
        return result;
    }

    public ElementRecorder GetSourceElement()
    {
        return (ElementRecorder)this.sqs;
    }

    public GroupList GetChildren()
    {
        return this.hhg;
    }

    public BorderFormat GetFill()
    {
        return this.fill;
    }

    /// <summary>
    /// A null value throws ArgumentNullException, and assigning the instance already held does
    /// nothing. Otherwise the old fill gets tui(null) before the new one gets tui(this).
    /// </summary>
    public void SetFill(BorderFormat value)
    {
        if (value == null)
        {
            throw new ArgumentNullException();
        }
        if (!object.ReferenceEquals(value, this.fill))
        {
            if (this.fill != null)
            {
                this.fill.tui((IQueryExecutor)null);
            }
            value.tui(this);
            this.fill = value;
        }
    }

    public int ColumnSpan
    {
        get
        {
            return this.columnSpan;
        }
        set
        {
            // Zero or negative spans throw; 1 is the smallest value accepted.
            if (value < 1)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetString2(1268186855));
            }
            this.columnSpan = value;
        }
    }

    public int RowSpan
    {
        get
        {
            return this.rowSpan;
        }
        set
        {
            if (value < 1)
            {
                throw new ArgumentOutOfRangeException(StringTable.GetString2(1268186817));
            }
            this.rowSpan = value;
        }
    }

    IEnumerable<NodeCollection> IChildContainer.GetChildCollections()
    {
        return new NodeCollection[]
        {
            this.hhg
        };
    }


    /// <summary>
    /// Other cells go to the base handling, and ContainerNode2, ChainNode and CellElement nodes go
    /// to the children group. Anything else goes to squ.
    /// </summary>
    internal override SyntaxQueryResult WrapInGroup(TreeNode node, ReferenceResolver resolver)
    {
        SyntaxQueryResult result;
        if (node is Cell5)
        {
            result = base.WrapInGroup(node, resolver);
        }
        else if (node is ContainerNode2 || node is ChainNode || node is CellElement)
        {
            result = this.GetChildren().__n06b31eb3e27fffe0927e86ba(node, resolver);
        }
        else
        {
            result = this.squ(node, resolver);
        }
        return result;
    }

    /// <summary>
    /// A shallow clone has the fill and spans but an empty child list; its fill is whatever aivd
    /// returns for this fill.
    /// </summary>
    protected override TreeNode CloneCore(bool deep)
    {
        Cell5 clone = new Cell5(this.squ());
        clone.SetFill(this.GetFill().aivd());
        clone.ColumnSpan = this.ColumnSpan;
        clone.RowSpan = this.RowSpan;
        if (deep)
        {
            foreach (ChainNode item in this.GetChildren())
            {
                clone.GetChildren().Add(item.ToNode(true));
            }
        }
        return clone;
    }

    public Cell5 Clone(bool deep)
    {
        return (Cell5)this.CloneCore(deep);
    }

    /// <summary>
    /// Works like CloneCore, except that the document comes from context.jyn() and the fill and
    /// children are cloned through the context-aware method.
    /// </summary>
    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        Cell5 clone = new Cell5(context.jyn());
        clone.SetFill((BorderFormat)this.GetFill().__n369c87a471c32213af35e42d(context));
        clone.ColumnSpan = this.ColumnSpan;
        clone.RowSpan = this.RowSpan;
        if (deep)
        {
            foreach (ChainNode item in this.GetChildren())
            {
                clone.GetChildren().Add((ChainNode)item.__ne5aa651c5b7af1a1f44d3cd4(context, true));
            }
        }
        return clone;
    }

    /// <summary>
    /// Returns adyp's result only when adyp reports success; a missing provider or a false return
    /// gives default(T1).
    /// </summary>
    T1 IQueryExecutor.Execute<T1>(FormatBase format, PropertyResolver<T1> resolver, object[] args)
    {
        if (this.GetProvider() != null)
        {
            T1 result;
            if (this.GetProvider().adyp<T1>(format, resolver, this.GetOwner(), this, out result, args))
            {
                return result;
            }
        }
        return default(T1);
    }
}
