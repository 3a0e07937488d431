/*
 * Exposes int queries such as width, height, depth, stride, offset, length, rank and level,
 * int-returning setters, ShiftLeft variants and two Point2 mappings.
 */
using System;
using System.Collections;
using System.IO;

internal interface IMetricSet
{
    int Width();
    int Height();
    int Depth();
    int Stride();
    int Offset();
    int Length();
    int Rank();
    int Phase();
    int Gain();
    int Scale();
    int Bias();
    int ShiftLeft(int amount);
    int SetWidth(int width);
    int SetSize(int width, int height);
    /// <summary>
    /// Shares its name with the one-argument ShiftLeft but takes a tile and a component instead of
    /// an amount.
    /// </summary>
    int ShiftLeft(int tile, int component);
    int SetHeight(int height);
    int SetDepth(int depth);
    int SetStride(int stride);
    Point2 ShiftLeftMatrix(Point2 point);
    int SetOffset(int offset);
    int SetLength(int length);
    Point2 SetWidthMatrix(Point2 point);
    int Level();
}
