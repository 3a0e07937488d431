internal sealed partial class GeometryCollection : ElementBase, System.Collections.Generic.IEnumerable<PathSegmentList>, System.Collections.IEnumerable {
    /// <summary>
    /// Paths are kept in insertion order, and the indexer and enumeration follow that order.
    /// </summary>
    private System.Collections.Generic.List<PathSegmentList> paths;
    /// <summary>
    /// Null until SetLevel is called; nothing in this class reads it.
    /// </summary>
    private System.Nullable<LayoutRect> level;
    internal GeometryCollection(Shape2 shape) : base(shape) {
        paths = new System.Collections.Generic.List<PathSegmentList>();
    }
    /// <summary>
    /// Like the other constructor, it starts with no paths; the values dictionary goes only to the
    /// base class.
    /// </summary>
    internal GeometryCollection(Shape2 shape, System.Collections.Generic.Dictionary<string, double> values) : base(shape, values) {
        paths = new System.Collections.Generic.List<PathSegmentList>();
    }
    public System.Nullable<LayoutRect> GetLevel() {
        return level;
    }
    public void SetLevel(System.Nullable<LayoutRect> value) {
        level = value;
    }
    public int GetItemCount() {
        return paths.Count;
    }
    /// <summary>
    /// Read-only access, so an index outside 0 to GetItemCount() - 1 throws from the underlying
    /// list.
    /// </summary>
    public PathSegmentList this[int index] {
        get {
            return paths[index];
        }
    }
    /// <summary>
    /// Appends an existing path with no null or duplicate check, so the same path can appear more
    /// than once.
    /// </summary>
    internal void AddElement(PathSegmentList path) {
        paths.Add(path);
    }
    /// <summary>
    /// Returns the appended instance, so any change the caller makes to it also shows up in the
    /// collection.
    /// </summary>
    public PathSegmentList CreateElement(Size2 size) {
        PathSegmentList path = new PathSegmentList(size);
        paths.Add(path);
        return path;
    }
    public PathSegmentList CreateElementWithVertices(Size2 size, Point3[] vertices) {
        // The path is created with the closed flag set to false.
        PathSegmentList path = new PathSegmentList(size, vertices, false);
        paths.Add(path);
        return path;
    }
    public PathSegmentList CreateElementWithVerticesAndFlag(Size2 size, Point3[] vertices, bool closed) {
        PathSegmentList path = new PathSegmentList(size, vertices, closed);
        paths.Add(path);
        return path;
    }
    /// <summary>
    /// Adding paths while enumerating makes the list's enumerator throw on its next step.
    /// </summary>
    public System.Collections.Generic.IEnumerator<PathSegmentList> GetEnumerator() {
        return paths.GetEnumerator();
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return paths.GetEnumerator();
    }
}
