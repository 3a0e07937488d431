/*
 * Declares delegate signatures for drawing callbacks; the coordinate ones return their results
 * through out parameters, as ushort points or one double point, while ColorProvider maps an index
 * to a Color and ItemVisitor receives an item with its index and a count.
 */
using System;
using System.Drawing;

internal delegate void ShortPairHandler(out ushort first, out ushort second);

internal delegate Color ColorProvider(int index);

internal delegate void ConversionHandler(ushort left, ushort top, double width, double height, out ushort x1, out ushort y1, out ushort x2, out ushort y2, out ushort x3, out ushort y3, out ushort x4, out ushort y4);

internal delegate void GeometryCallback(ushort x1, ushort y1, ushort x2, ushort y2, double dx, double dy, bool relative, out ushort newX1, out ushort newY1, out ushort newX2, out ushort newY2);

internal delegate void PointTransformHandler(ushort x1, ushort y1, ushort x2, ushort y2, ushort x3, ushort y3, ushort x4, ushort y4, bool inverse, out double x, out double y);

internal delegate void CompletionHandler();

internal delegate void ItemVisitor(int index, int count, Object item);
