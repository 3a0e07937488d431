using System.Collections.Generic;
using System.Linq;

/**
 * Base class for tree nodes that are linked in a chain of content runs.
 */
internal abstract partial class ChainNode : TreeNode 
{ 
	#region Constructors

	/**
	 * Constructor. Creates a new node belonging to the given document.
	 *
	 * @param document the owning document.
	 */
	protected ChainNode( DocumentModel document )
		: base( document )
	{ }

	#endregion

	#region Properties

	/**
	 * Returns a copy of this node.
	 *
	 * @param cloneFlag the flag passed on to the copy operation.
	 *
	 * @return the copy of this node.
	 */
	public ChainNode ToNode( bool cloneFlag )
	{
		ChainNode copy = (ChainNode)CloneCore( cloneFlag );
		return copy;
	}
	
	/**
	 * Get the container of this node as a group list.
	 *
	 * @return the group list, or null if the container is not a group list.
	 */
	public GroupList AsContainer()
	{
		GroupList container = sqs as GroupList;
		return container;
	}
	
	#endregion

	#region Methods

	/**
	 * Returns the closest chain node before this node, descending into content runs.
	 *
	 * @param withinGroup true if the search must not leave the current group.
	 *
	 * @return the closest preceding chain node, or null.
	 */
	internal ChainNode FindLast( bool withinGroup )
	{
		// The start is this node's neighbour under its own parent; nested runs are only entered
		// further down, so a run that is itself this node is not searched.
		TreeNode parent = ajnl( );
		ChainNode current = ajnk( ) as ChainNode;
		while( true )
		{
			// A content run is never returned itself: the search steps into it and continues from
			// its last child, so nested runs are unwound to the innermost chain node.
			if( current is ContentRunBuilder )
			{
				var run = (ContentRunBuilder)current;
				parent = run;
				current = ( (IEnumerable<ChainNode>)run.wec( ) ).LastOrDefault( );
			}
			else
			{
				// Null means the current level ran out of nodes; climb out of the enclosing run,
				// or cross into the neighbouring group, before giving up.
				if( current == null )
				{
					if( parent is ContentRunBuilder )
					{
						current = parent.ajnk( ) as ChainNode;
						parent = parent.ajnl( );
						continue;
					}
					// Crossing into another group happens only when withinGroup is false; the loop
					// then restarts at that group's last child, which may itself be a run.
					if( !withinGroup && parent is NodeGroup && parent.ajnk( ) != null )
					{
						parent = parent.ajnk( );
						current = ( (IEnumerable<ChainNode>)( parent as NodeGroup ).GetChildren( ) ).LastOrDefault( );
						continue;
					}
				}
				break;
			}
		}
		return current;
	}
	
	/**
	 * Returns the closest chain node after this node, descending into content runs.
	 *
	 * @param withinGroup true if the search must not leave the current group.
	 *
	 * @return the closest following chain node, or null.
	 */
	internal ChainNode FindFirst( bool withinGroup )
	{
		TreeNode parent;
		ChainNode current;
		// A run searched forward starts at its own first child, unlike FindLast, which always
		// begins at the neighbour of this node.
		if( this is ContentRunBuilder )
		{
			parent = this;
			current = ( (IEnumerable<ChainNode>)( this as ContentRunBuilder ).wec( ) ).FirstOrDefault( );
		}
		else
		{
			parent = ajnl( );
			current = sqv( ) as ChainNode;
		}
		while( true )
		{
			if( current is ContentRunBuilder )
			{
				var run = (ContentRunBuilder)current;
				parent = run;
				current = ( (IEnumerable<ChainNode>)run.wec( ) ).FirstOrDefault( );
			}
			else
			{
				if( current == null )
				{
					if( parent is ContentRunBuilder )
					{
						current = parent.sqv( ) as ChainNode;
						parent = parent.ajnl( );
						continue;
					}
					// Mirrors FindLast with sqv in place of ajnk, so both searches cross group
					// borders under the same rule.
					if( !withinGroup && parent is NodeGroup && parent.sqv( ) != null )
					{
						parent = parent.sqv( );
						current = ( (IEnumerable<ChainNode>)( parent as NodeGroup ).GetChildren( ) ).FirstOrDefault( );
						continue;
					}
				}
				break;
			}
		}
		return current;
	}
	
	/**
	 * Wraps the given node in the container it needs before handing it to the base implementation.
	 *
	 * @param node the node to wrap.
	 * @param resolver the reference resolver.
	 *
	 * @return the query result for the node.
	 */
	internal override SyntaxQueryResult WrapInGroup( TreeNode node, ReferenceResolver resolver )
	{
		SyntaxQueryResult result;
		if( node is ChainNode )
			result = base.WrapInGroup( node, resolver );
		else if( node is ContainerNode2 )
		{
			// When the parent is already an element group, a copy made by wbe(false) holds just
			// this node, so the wrapper keeps the parent's settings instead of starting from
			// defaults.
			if( node.ajnl( ) is ElementGroup )
			{
				ElementGroup group = ( node.ajnl( ) as ElementGroup ).wbe( false );
				// The node is detached with squ(null) before being added to the new container, so
				// it is never held by two collections at once.
				node.squ( (NodeCollection)null );
				group.GetInlines( ).Add( node as ContainerNode2 );
				base.WrapInGroup( group, resolver );
			}
			else
			{
				node.squ( (NodeCollection)null );
				base.WrapInGroup( new ElementGroup( node.squ( ), 
					new ContainerNode2[] { node as ContainerNode2 } ), resolver );
			}
			// The result is read from the node itself after wrapping, not from the base call, so
			// the caller gets the node's own position inside the new container.
			result = node.sqt( );
		}
		else if( node is Cell5 )
		{
			// A cell is wrapped two levels deep, cell element then table; the parent chain is
			// copied only when the cell element already sits inside a table.
			if( node.ajnl( ) is CellElement && ( node.ajnl( ) as CellElement ).aivx( ) != null )
			{
				CellElement cell = node.ajnl( ) as CellElement;
				TableElement2 table = cell.aivx( );
				TableElement2 tableCopy = table.adyp( false );
				CellElement cellCopy = cell.oir( false );
				tableCopy.altn( ).Add( cellCopy );
				node.squ( (NodeCollection)null );
				cellCopy.oir( ).Add( node as Cell5 );
				base.WrapInGroup( tableCopy, resolver );
			}
			else
			{
				node.squ( (NodeCollection)null );
				CellElement cell = new CellElement( node.squ( ), new Cell5[] { node as Cell5 } );
				base.WrapInGroup( new TableElement2( node.squ( ), new CellElement[] { cell } ), resolver );
			}
			result = node.sqt( );
		}
		else if( node is CellElement )
		{
			if( node.ajnl( ) is TableElement2 )
			{
				TableElement2 table = ( node.ajnl( ) as TableElement2 ).adyp( false );
				node.squ( (NodeCollection)null );
				table.altn( ).Add( node as CellElement );
				base.WrapInGroup( table, resolver );
			}
			else
			{
				node.squ( (NodeCollection)null );
				base.WrapInGroup( new TableElement2( node.squ( ), 
					new CellElement[] { node as CellElement } ), resolver );
			}
			result = node.sqt( );
		}
		else
			result = squ( node, resolver );
			
		return result;
	}

	#endregion
}
