/*
 * Typed node lists that keep their elements in a private Collection<T0> and route every add,
 * insert and remove through the overridable InsertItem and RemoveItem. TypedList<T0> supplies the
 * generic IList surface over the base NodeCollection. ElementList, CqnList and GroupList each
 * override __n06b31eb3e27fffe0927e86ba in the same way. When the list already has items they defer
 * to the base. When it is empty they adopt a node of their element type directly, wrap other
 * accepted node types in a fresh container first, or hand anything else to the owner's
 * WrapInGroup. GroupList also calls mmq or mmr on squ().alqt() for an ElementGroup's akgd value as
 * groups enter and leave the list.
 */
#pragma warning disable 1591
internal abstract partial class ChainNode2
{
}

internal sealed class ElementList: TypedList<ShapeBase2>
{
    /// <summary>
    /// The three ElementKind2 values are passed unchanged to the base constructor.
    /// </summary>
    internal ElementList(TreeNode owner): base(owner, (ElementKind2)(14), (ElementKind2)(15), (ElementKind2)(16))
    {
    }

    /// <summary>
    /// Shapes are placed in a DocumentContext before they join the list, so every ShapeBase2 added
    /// here ends up with that layout type.
    /// </summary>
    protected override void InsertItem(int index, TreeNode node)
    {
        // A node that is not a ShapeBase2 skips this step, and so does a shape whose layout is
        // already a DocumentContext.
        var needsContext = (object)node is ShapeBase2 && !((object)((ShapeBase2)((object)node)).GetLayout() is DocumentContext);
        if (needsContext)
        {
            var shape = (ShapeBase2)((object)node);
            // The new layout sits at the origin and keeps the old layout's size: a shape sized S
            // becomes a DocumentContext at (0,0) with size S.
            shape.lta((Anchor)new DocumentContext(new Point3(0d, 0d), shape.GetLayout().GetSize()));
        }

        base.InsertItem(index, node);
    }

    internal override SyntaxQueryResult __n06b31eb3e27fffe0927e86ba(TreeNode node, ReferenceResolver resolver)
    {
        // The wrapping logic below runs only for an empty list; a non-empty list always uses the
        // base behaviour.
        var hasItems = Count > 0;
        SyntaxQueryResult result;
        if (hasItems)
        {
            result = base.__n06b31eb3e27fffe0927e86ba(node, resolver);
        }
        else
        {
            var isShape = (object)node is ShapeBase2;
            if (isShape)
            {
                // squ is called with null before the shape is added here.
                node.squ((NodeCollection)null);
                Add(((ShapeBase2)((object)node)));
                result = node.sqt();
            }
            else
            {
                // Nodes that are not shapes are passed to the owner's WrapInGroup with the
                // caller's resolver.
                result = GetOwner().WrapInGroup(node, resolver);
            }
        }

        return result;
    }
}

internal abstract partial class ContainerNode2: TreeNode, IQueryExecutor
{
}

/// <summary>
/// Add, Insert and Remove all go through InsertItem and RemoveItem, so subclass overrides such as
/// GroupList's run on every change.
/// </summary>
internal abstract class TypedList<T0>: NodeCollection, System.Collections.Generic.IList<T0>, System.Collections.Generic.ICollection<T0>, System.Collections.Generic.IEnumerable<T0>, System.Collections.IEnumerable
where T0: TreeNode
{
    /// <summary>
    /// This is the backing store; the base class reads it through GetItems as a non-generic IList.
    /// </summary>
    private readonly System.Collections.ObjectModel.Collection<T0> items;

    internal TypedList(TreeNode owner, params ElementKind2[] kinds): base(owner, kinds)
    {
        items = new System.Collections.ObjectModel.Collection<T0>();
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Collections.IList GetItems()
    {
        System.Collections.IList list = items;
        return list;
    }

    public T0 this[int index]
    {
        get
        {
            T0 item = items[index];
            return item;
        }

        // The setter writes through the non-generic IList view of this collection, not straight
        // into items.
        set
        {
            ((System.Collections.IList)this)[index] = (object)value;
        }
    }

    bool System.Collections.Generic.ICollection<T0>.IsReadOnly
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// RemoveItem is called only when IndexOf finds the item; a missing or duplicate-free miss
    /// returns false with no change.
    /// </summary>
    public bool Remove(T0 item)
    {
        var index = IndexOf(item);
        var found = index > -1;
        bool removed;
        if (found)
        {
            // When an item appears more than once, only the first occurrence (the index IndexOf
            // returns) is removed.
            RemoveItem(index);
            removed = true;
        }
        else
        {
            removed = false;
        }

        return removed;
    }

    public void Insert(int index, T0 item)
    {
        InsertItem(index, (TreeNode)item);
    }

    public int IndexOf(T0 item)
    {
        var index = items.IndexOf(item);
        return index;
    }

    public void CopyTo(T0[] array, int arrayIndex)
    {
        items.CopyTo(array, arrayIndex);
    }

    public bool Contains(T0 item)
    {
        var contains = IndexOf(item) > -1;
        return contains;
    }

    public void Add(T0 item)
    {
        // Appending is an insert at index Count, so it passes through the same InsertItem override
        // as Insert.
        InsertItem(Count, (TreeNode)item);
    }

    public System.Collections.Generic.IEnumerator<T0> GetEnumerator()
    {
        System.Collections.Generic.IEnumerator<T0> enumerator = items.GetEnumerator();
        return enumerator;
    }
}

internal partial class CombinationSearcher
{
}

internal sealed class CqnList: TypedList<NodeGroup>
{
    internal CqnList(TreeNode owner): base(owner, (ElementKind2)(1))
    {
    }

    /// <summary>
    /// Same empty-list rule as the other lists: with items present, the base handles the node.
    /// </summary>
    internal override SyntaxQueryResult __n06b31eb3e27fffe0927e86ba(TreeNode node, ReferenceResolver resolver)
    {
        SyntaxQueryResult result;
        NodeGroup group;
        var hasItems = Count > 0;
        if (hasItems)
        {
            result = base.__n06b31eb3e27fffe0927e86ba(node, resolver);
        }
        else
        {
            var isGroup = (object)node is NodeGroup;
            if (isGroup)
            {
                Add((NodeGroup)((object)node));
                result = node.sqt();
            }
            else
            {
                // These four node types cannot sit here directly; each gets its own new NodeGroup
                // first.
                var needsGroup = (object)node is ContainerNode2 || (object)node is ChainNode || (object)node is Cell5 || (object)node is CellElement;
                if (needsGroup)
                {
                    group = new NodeGroup(node.squ());
                    Add(group);
                    // The group is added before WrapInGroup is called on it, with the resolver
                    // taken from group.sqt().ujg() rather than the caller's.
                    result = group.WrapInGroup(node, group.sqt().ujg());
                }
                else
                {
                    result = GetOwner().WrapInGroup(node, resolver);
                }
            }
        }

        return result;
    }
}

internal sealed class GroupList: TypedList<ChainNode>
{
    /// <summary>
    /// Used only when the constructor receives no kinds.
    /// </summary>
    private static ElementKind2[] DefaultFlags;

    static GroupList()
    {
        DefaultFlags = new ElementKind2[] {(ElementKind2)(3), (ElementKind2)(5), (ElementKind2)(4)};
    }

    /// <summary>
    /// An empty kinds array selects DefaultFlags; any non-empty array replaces the defaults
    /// entirely.
    /// </summary>
    internal GroupList(TreeNode owner, params ElementKind2[] kinds): base(owner, kinds.Length == 0 ? DefaultFlags : kinds)
    {
    }

    internal override SyntaxQueryResult __n06b31eb3e27fffe0927e86ba(TreeNode node, ReferenceResolver resolver)
    {
        SyntaxQueryResult result;
        TableElement2 tableCopy, cellTableCopy;
        ElementGroup groupCopy;
        CellElement parentCell;
        TableElement2 parentTable;
        CellElement cellCopy;
        TableElement2 cellTable;
        var hasItems = Count > 0;
        if (hasItems)
        {
            result = base.__n06b31eb3e27fffe0927e86ba(node, resolver);
        }
        else
        {
            var isChain = (object)node is ChainNode;
            if (isChain)
            {
                Add((ChainNode)((object)node));
                result = node.sqt();
            }
            else
            {
                var isContainer = (object)node is ContainerNode2;
                if (isContainer)
                {
                    // A ContainerNode2 whose ajnl() is an ElementGroup is put into wbe(false) of
                    // that group; otherwise it gets a new ElementGroup holding just this node.
                    var inGroup = (object)node.ajnl() is ElementGroup;
                    if (inGroup)
                    {
                        groupCopy = ((object)node.ajnl() as ElementGroup).wbe(false);
                        node.squ((NodeCollection)null);
                        groupCopy.GetInlines().Add((object)node as ContainerNode2);
                        Add(groupCopy);
                    }
                    else
                    {
                        node.squ((NodeCollection)null);
                        Add(new ElementGroup(node.squ(), new ContainerNode2[] {(object)node as ContainerNode2}));
                    }

                    result = node.sqt();
                }
                else
                {
                    var isCell = (object)node is Cell5;
                    if (isCell)
                    {
                        // The copy path needs both a CellElement parent and a non-null aivx()
                        // table from it; otherwise a new table with one new cell is built.
                        var inTable = (object)node.ajnl() is CellElement && ((object)node.ajnl() as CellElement).aivx() != null;
                        if (inTable)
                        {
                            parentCell = (object)node.ajnl() as CellElement;
                            parentTable = parentCell.aivx();
                            tableCopy = parentTable.adyp(false);
                            // The new table from adyp(false) receives each TableGridColumn of the
                            // parent table, in the same order.
                            foreach (TableGridColumn item in parentTable.adyp())
                            {
                                tableCopy.adyp().Add(item);
                            }

                            // Nesting is rebuilt bottom-up: cell copy into the table copy, the
                            // node into the cell copy, then the table copy into this list.
                            cellCopy = parentCell.oir(false);
                            tableCopy.altn().Add(cellCopy);
                            node.squ((NodeCollection)null);
                            cellCopy.oir().Add((object)node as Cell5);
                            Add(tableCopy);
                        }
                        else
                        {
                            node.squ((NodeCollection)null);
                            Add(new TableElement2(node.squ(), new CellElement[] {new CellElement(node.squ(), new Cell5[] {(object)node as Cell5})}));
                        }

                        result = node.sqt();
                    }
                    else
                    {
                        var isCellElement = (object)node is CellElement;
                        if (isCellElement)
                        {
                            // A lone CellElement is wrapped the same way one level up: in a copy
                            // of its TableElement2 parent if it has one, else in a new table.
                            var inParentTable = (object)node.ajnl() is TableElement2;
                            if (inParentTable)
                            {
                                cellTable = (object)node.ajnl() as TableElement2;
                                cellTableCopy = cellTable.adyp(false);
                                foreach (TableGridColumn item in cellTable.adyp())
                                {
                                    cellTableCopy.adyp().Add(item);
                                }

                                node.squ((NodeCollection)null);
                                cellTableCopy.altn().Add((object)node as CellElement);
                                Add(cellTableCopy);
                            }
                            else
                            {
                                node.squ((NodeCollection)null);
                                Add(new TableElement2(node.squ(), new CellElement[] {(object)node as CellElement}));
                            }

                            result = node.sqt();
                        }
                        else
                        {
                            // Any other node type is passed to the owner's WrapInGroup with the
                            // caller's resolver.
                            result = GetOwner().WrapInGroup(node, resolver);
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// The item is read before base.RemoveItem runs, because after that the index no longer refers
    /// to it.
    /// </summary>
    protected override void RemoveItem(int index)
    {
        ChainNode item = this[index];
        var isGroup = (object)item is ElementGroup;
        if (isGroup)
        {
            ElementGroup group = (ElementGroup)((object)item);
            // Groups with a null akgd value, and all non-group items, are removed with no extra
            // calls.
            var hasNote = group.akgd() != null;
            if (hasNote)
            {
                // mmr is called with the group's akgd value, then wbe is called with null, both
                // before the group leaves the list.
                group.squ().alqt().mmr(group.akgd());
                group.wbe((NoteInfo)null);
            }
        }

        base.RemoveItem(index);
    }

    /// <summary>
    /// This is the counterpart of RemoveItem: a group with a non-null akgd value triggers mmq on
    /// squ().alqt() before the base insert.
    /// </summary>
    protected override void InsertItem(int index, TreeNode node)
    {
        var isGroup = (object)node is ElementGroup;
        if (isGroup)
        {
            ElementGroup group = (ElementGroup)((object)node);
            var hasNote = group.akgd() != null;
            if (hasNote)
            {
                group.squ().alqt().mmq(group.akgd());
            }
        }

        base.InsertItem(index, node);
    }
}

internal sealed partial class RegexResults
{
}

#pragma warning restore 1591
