/*
 * Represents a rectangular region that can be split into four child regions. FindLeaf checks that
 * a point lies inside the node, then walks down through the children until it reaches a node
 * without children.
 */
using System;

/// <summary>
/// Quadtree structure.
/// </summary>
internal abstract class QuadTreeNode {
    // Children
    protected internal QuadTreeNode NorthWest;
    protected internal QuadTreeNode NorthEast;
    protected internal QuadTreeNode SouthWest;
    protected internal QuadTreeNode SouthEast;
    protected internal bool HasChildren;
    // Location and size of region represented by this node
    public int X;
    public int Y;
    public int Width;
    public int Height;

    public QuadTreeNode(int x, int y, int w, int h) {
        X = x;
        Y = y;
        Width = w;
        Height = h;
    }

    public virtual QuadTreeNode FindLeaf(int x, int y) {
        // The flag is true when the point lies outside the half-open region [X, X+Width) by [Y,
        // Y+Height). For example, X=0 and Width=8 reject x=8.
        bool inrange = x < X || y < Y || x >= X + Width || y >= Y + Height;
        if (inrange) {
            throw new System.ArgumentException();
        }
        var tmp = this;
        // The loop descends while the node has children.
        while (tmp.HasChildren) {
            // The SouthEast child's origin is the split point. An x below its X picks NorthWest or
            // NorthEast, otherwise SouthWest or SouthEast; a y below its Y picks the first of each
            // pair.
            var ref_Renamed = tmp.SouthEast;
            if (x < ref_Renamed.X) {
                if (y < ref_Renamed.Y) {
                    tmp = tmp.NorthWest;
                } else {
                    tmp = tmp.NorthEast;
                }
            } else {
                if (y < ref_Renamed.Y) {
                    tmp = tmp.SouthWest;
                } else {
                    tmp = tmp.SouthEast;
                }
            }
        }
        var res = tmp;
        return res;
    }
}
