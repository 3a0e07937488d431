using SD = System.Drawing;

/**
 * List of path segments.
 */
internal sealed class PathSegmentList : System.Collections.Generic.IEnumerable<Child>
{
	#region Fields

	/**
	 * The collection containing the list of segments.
	 */
	private System.Collections.Generic.List<Child> segments;
	
	/**
	 * The context size.
	 */
	private Size2 context;
	
	/**
	 * The line cap.
	 */
	private ElementKind lineCap;

	/**
	 * The auto close flag.
	 */
	private bool autoClose;

	#endregion

	#region Constructors
	/**
	 * Internal constructor.
	 *
	 * @param context the context size.
	 */
	internal PathSegmentList( Size2 context )
	{
		this.context = context;
		segments = new System.Collections.Generic.List<Child>( );
		// New lists start with auto close on and the mki line cap; Clone goes through this
		// constructor and then copies the source's settings.
		lineCap = ElementKind.Normal;
		autoClose = true;
	}
	
	/**
	 * Internal constructor.
	 *
	 * @param context the context size.
	 * @param points the points of the path.
	 * @param close true if the figure must be closed.
	 */
	internal PathSegmentList( Size2 context, Point3[] points, bool close ) : this( context )
	{
		// At least two points are needed so the figure has a move and one line; e.g. three points
		// give a move, two lines and, if close is set, a close segment, four segments in all.
		if( points.Length < 2 )
			throw new System.ArgumentException(StringTable.GetString2(1267802175));
		// The first point becomes a move so the drawing starts there instead of joining a line
		// from any earlier point.
		AddMove( points[ 0 ] );
		for( int index = 1; index < points.Length; index++ )
			AddLine( points[ index ] );
		if( close )
			CloseFigure();
	}

	#endregion

	#region Properties

	/**
	 * Get the context size.
	 *
	 * @return the context size.
	 */
	public Size2 GetContext()
	{
		Size2 value = context;
		return value;
	}
	
	/**
	 * Gets the line cap.
	 *
	 * @return the line cap.
	 */
	public ElementKind GetLineCap()
	{
		ElementKind value = lineCap;
		return value;
	}
	
	/**
	 * Sets the line cap.
	 *
	 * @param value the line cap.
	 */
	public void SetLineCap( ElementKind value )
	{
		lineCap = value;
	}
	
	/**
	 * Get the auto close flag.
	 *
	 * @return the auto close flag.
	 */
	public bool GetAutoClose()
	{
		bool value = autoClose;
		return value;
	}
	
	/**
	 * Set the auto close flag.
	 *
	 * @param value the auto close flag.
	 */
	public void SetAutoClose( bool value )
	{
		autoClose = value;
	}
	
	/**
	 * Get the number of segments in the list.
	 *
	 * @return the number of segments in the list.
	 */
	public int GetCount()
	{
		int value = segments.Count;
		return value;
	}
	
	/**
	 * This property allows the PathSegmentList object to be indexed in the same way an array is.
	 *
	 * @param index the index of the segment.
	 *
	 * @return the segment at the specified index of the PathSegmentList object.
	 */
	[System.Runtime.CompilerServices.IndexerName("agzf")]
	public Child this[ int index ]
	{
		get
		{	
			Child segment = segments[ index ];
			return segment;
		}
	}

	#endregion
	
	#region Methods

	/**
	 * Clear the list of segments.
	 */
	public void Clear()
	{
		segments.Clear( );
	}
	
	/**
	 * Adds a segment that closes the current figure.
	 */
	public void CloseFigure()
	{
		segments.Add( new CloseSegment() );
	}
	
	/**
	 * Adds a segment that moves the current point.
	 *
	 * @param point the new current point.
	 */
	public void AddMove( Point3 point )
	{
		segments.Add( new FormulaWrapper( point ) );
	}
	
	/**
	 * Adds a straight line segment to the given point.
	 *
	 * @param point the end point of the line.
	 */
	public void AddLine( Point3 point )
	{
		segments.Add( new LineSegment( point ) );
	}
	
	/**
	 * Adds a rectangle segment.
	 *
	 * @param x the x-coordinate of the rectangle.
	 * @param y the y-coordinate of the rectangle.
	 * @param width the width of the rectangle.
	 * @param height the height of the rectangle.
	 */
	public void AddRectangle( double x, double y, double width, double height )
	{
		segments.Add( new Thickness( x, y, width, height ) );
	}
	
	/**
	 * Adds a quadratic Bezier curve segment.
	 *
	 * @param control the control point of the curve.
	 * @param end the end point of the curve.
	 */
	public void AddQuadratic( Point3 control, Point3 end )
	{
		segments.Add( new QuadSegment( control, end ) );
	}
	
	/**
	 * Adds a cubic Bezier curve segment.
	 *
	 * @param control1 the first control point of the curve.
	 * @param control2 the second control point of the curve.
	 * @param end the end point of the curve.
	 */
	public void AddCubic( Point3 control1, Point3 control2, Point3 end )
	{
		segments.Add( new CubicSegment( control1, control2, end ) );
	}

	/**
	 * Returns a copy of the PathSegmentList object.
	 */
	internal PathSegmentList Clone()
	{
		// The context size, line cap, auto close flag and the segments are carried over; each
		// segment is cloned so editing the copy leaves this list unchanged.
		var copy = new PathSegmentList( GetContext() );
		copy.lineCap = lineCap;
		copy.autoClose = autoClose;
		foreach( Child segment in this )
			copy.segments.Add( segment.Clone() );
		return copy;
	}

	/**
	 * Returns an enumerator that iterates through the segments of the PathSegmentList object.
	 *
	 * @return the enumerator of the segments.
	 */
	public System.Collections.Generic.IEnumerator<Child> GetEnumerator()
	{
		// The list's own enumerator is handed out, so adding or clearing segments while
		// enumerating makes the enumerator throw.
		System.Collections.Generic.IEnumerator<Child> enumerator = segments.GetEnumerator( );
		return enumerator;
	}
	
	/**
	 * Gets an enumerator that iterates through the segments of the PathSegmentList object.
	 *
	 * @return the enumerator of the segments.
	 */
	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		System.Collections.IEnumerator enumerator = segments.GetEnumerator( );
		return enumerator;
	}
  
	#endregion
}
