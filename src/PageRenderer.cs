/*
 * Renders one page of a document into a GDI+ bitmap. RenderPage works out the output size,
 * resolution and scale from the options. It then passes itself as the sink to a LayerPainter and
 * draws the page, at crop-box size, into an intermediate bitmap. Finally it rotates that bitmap by
 * the page rotation and draws it, translated and scaled, into the returned bitmap. The sink
 * callbacks (Accept, AcceptFormat, AcceptHeader, AcceptBitmap, AcceptTarget, Emit) all draw
 * through the shared graphics field, which RenderPage points at the intermediate bitmap around the
 * Render call. Path commands build up in currentPath until a paint or clip operator uses them.
 * Text outlines for clip render modes collect in textClipPath until Emit applies them, and clip
 * polygons are intersected with the shared clipper, starting from pageClipPolygon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

internal sealed class PageRenderer : IItemSink
{
   // Field
   private readonly PageSource pageSource;
   /// <summary>
   /// Drawing surface for every sink callback; RenderPage assigns it twice, first for the
   /// intermediate bitmap and then for the output bitmap, and disposes each in turn.
   /// </summary>
   private Graphics graphics;
   private RectangleF mediaBox;
   private RectangleF cropBox;
   /// <summary>
   /// Page rotation in degrees; only 90, 180 and 270 change the rendered image, and any other value
   /// leaves it unrotated.
   /// </summary>
   private int rotation;
   private RegistrationApp.PdfConverter.RenderOptions options;
   /// <summary>
   /// Path under construction from path commands in AcceptFormat; each paint operator resets it,
   /// while the clip operators leave it transformed into device space.
   /// </summary>
   private GraphicsPath currentPath;
   /// <summary>
   /// End point of the last segment, used as the start of the next line or curve, as in the Line
   /// and curve cases of AcceptFormat.
   /// </summary>
   private PointF currentPoint;
   /// <summary>
   /// Outlines of glyphs drawn with a render mode above 3; Emit intersects them into the clip
   /// region and AcceptTarget discards them.
   /// </summary>
   private GraphicsPath textClipPath;
   /// <summary>
   /// Crop box in device space as fixed-point points (see ToScaledPoints), used as the starting
   /// clip by IntersectClip when the state has no clip path yet.
   /// </summary>
   private List<ScaledPoint> pageClipPolygon;
   private Clipper clipper;

   // Constructor
   public PageRenderer(PageSource page, RegistrationApp.PdfConverter.RenderOptions conversionParameter)
   {
      pageSource = page;
      options = conversionParameter;
      // Created once per renderer and reused for every page and callback, so each user resets them
      // before or after use.
      currentPath = new GraphicsPath();
      textClipPath = new GraphicsPath();
      clipper = new Clipper();
   }

   // Method
   public Bitmap RenderPage(int pageIndex)
   {
      // Create bitmap
      Bitmap bitmap;
      Bitmap printGraphics;

      // Page geometry is stored in fields so the callbacks and the rotation step below can read it
      // while this page is rendered.
      mediaBox = pageSource.GetBounds(pageIndex);
      cropBox = pageSource.GetPageBounds(pageIndex);
      rotation = pageSource.GetRotation(pageIndex);

      SizeF pageSize = pageSource.GetPageSize(pageIndex);

      // Get resolution for converted image in Pixel Format (DPI)
      int resolution = options.GetResolution();
      RegistrationApp.ImageSizeOptions size = options.GetImageSize();

      // Define size of converted image
      Size docSize = new Size();
      float scaleWidth = 1.0f;
      float scaleHeight = 1.0f;

      // Left position of Image on without-scaling mode
      float posX = 0.0f;
      float posY = 0.0f;


      // Pixels mode derives an integer DPI from the requested pixel size: for a 612x792 pt page
      // (8.5x11 in) and a height of 1100 px, resolution = 1100 / 11 = 100 and width = 8.5 * 100 =
      // 850 px.
      if (size.Mode == RegistrationApp.ImageSizeMode.Pixels)
      {
         // Scale mode

         // If scaling with height only
         if (size.Width <= 0)
         {
            // Get max height of PDF page 
            resolution = (int)(size.Height / (pageSize.Height / 72));

            // Get new size of output bitmap
            docSize.Height = (int)size.Height;
            docSize.Width = (int)((pageSize.Width / 72) * resolution);
         }

         // If scaling with width only
         else if (size.Height <= 0)
         {
            // Get max width of PDF page
            resolution = (int)(size.Width / (pageSize.Width / 72));

            // Get new size of output bitmap
            docSize.Height = (int)((pageSize.Height / 72) * resolution);
            docSize.Width = (int)size.Width;
         }
         else
         {
            // Both sides given: the DPI each side needs is computed and the smaller one is kept,
            // so the whole page fits. For 800x800 px and a 612x792 pt page, pageWidth is about
            // 94.1, pageHeight about 72.7, and resolution becomes 72.
            float pageWidth = (size.Width / (pageSize.Width / 72));
            float pageHeight = (size.Height / (pageSize.Height / 72));
            resolution = (int)Math.Min(pageWidth, pageHeight);

            // If not stretch page to fit size
            if (!size.KeepAspectRatio)
            {
               // Without aspect ratio the page is stretched along the axis that had room to spare.
               // With the numbers above, scaleWidth = 800*72 / (612*72), about 1.307, while
               // scaleHeight stays 1.
               if (pageWidth > pageHeight)
               {
                  scaleWidth = ((size.Width * 72) / (pageSize.Width * resolution));
               }
               else
               {
                  scaleHeight = ((size.Height * 72) / (pageSize.Height * resolution));
               }
            }
            else
            {
               // With aspect ratio the page is centred on the axis that had room to spare. With
               // the numbers above, posX = (800*72/72 - 612) / 2 = 94 points.
               if (pageWidth > pageHeight)
               {
                  posX = ((size.Width * 72) / resolution - pageSize.Width) / 2;
               }
               else
               {
                  posY = ((size.Height * 72) / resolution - pageSize.Height) / 2;
               }
            }

            // Get new size of bitmap
            docSize.Width = (int)size.Width;
            docSize.Height = (int)size.Height;
         }
      }
      else
      {
         // Points mode scales the page to the requested size in points at the configured DPI. A
         // 306x396 target for a 612x792 page gives 0.5 on both axes; at 144 dpi the bitmap is
         // 612*0.5/72*144 = 612 px wide.
         if (size.Mode == RegistrationApp.ImageSizeMode.Points)
         {
            // Zoom mode

            // Count the corresponding value to reduce size of PDF content
            // to fit the size of converted image
            scaleWidth = size.Width / pageSize.Width;
            scaleHeight = size.Height / pageSize.Height;

            // If want to keep image before converting
            if (size.KeepAspectRatio)
            {
               scaleWidth = scaleHeight = Math.Min(scaleWidth, scaleHeight);
            }
         }
         else if (size.Mode == RegistrationApp.ImageSizeMode.Scale)
         {
            // If disable all mode
            scaleWidth = size.Width;
            scaleHeight = size.Height;
         }

         // Reset width, height of bitmap
         docSize.Width = (int)(pageSize.Width * scaleWidth / 72 * resolution);
         docSize.Height = (int)(pageSize.Height * scaleHeight / 72 * resolution);
      }

      // Get size of output of printGraphics
      Size printGraphicsSize = new Size();

      // The intermediate bitmap covers only the crop box at the final DPI. For example, a 612x792
      // pt crop box at 150 dpi gives 1275x1650 px.
      printGraphicsSize.Width = (int)(cropBox.Width / 72 * resolution);
      printGraphicsSize.Height = (int)(cropBox.Height / 72 * resolution);

      // Get graphic context and rotating
      bitmap = null;
      printGraphics = null;

      // Both colour modes get a 32-bit RGB format without an alpha channel; every other mode gets
      // 24-bit RGB.
      if (options.GetColorMode() == RegistrationApp.PdfConverter.RenderOptions.OutputColorMode.Color || options.GetColorMode() == RegistrationApp.PdfConverter.RenderOptions.OutputColorMode.ColorWithAlpha)
      {
         bitmap = new Bitmap(docSize.Width, docSize.Height, PixelFormat.Format32bppRgb);
         printGraphics = new Bitmap(printGraphicsSize.Width, printGraphicsSize.Height, PixelFormat.Format32bppRgb);
      }
      else
      {
         bitmap = new Bitmap(docSize.Width, docSize.Height, PixelFormat.Format24bppRgb);
         printGraphics = new Bitmap(printGraphicsSize.Width, printGraphicsSize.Height, PixelFormat.Format24bppRgb);
      }

      bitmap.SetResolution(resolution, resolution);
      printGraphics.SetResolution(resolution, resolution);

      // Check whether use Fast Draw mode or not
      RenderOptions renderOptions = new RenderOptions();
      renderOptions.SetHandlePictures(false);
      // This renderer passes itself as the item sink, so drawing callbacks arrive at the methods
      // of this class.
      LayerPainter renderer = new LayerPainter(this, null, renderOptions);
      renderer.BeginPage();

      // The graphics field must point at the intermediate bitmap before Render runs, because every
      // callback draws through it.
      graphics = Graphics.FromImage(printGraphics);
      try
      {
         // Fill with color white
         graphics.FillRectangle(new SolidBrush(Color.White), (int)0, (int)0, printGraphicsSize.Width, printGraphicsSize.Height);

         // Define unit and quality for output graphics
         graphics.PageUnit = GraphicsUnit.Point;
         graphics.CompositingQuality = CompositingQuality.HighSpeed;
         graphics.CompositingMode = CompositingMode.SourceOver;

         // Start drawing ...
         renderer.Prepare();

         Host pageBox = pageSource.GetHost(pageIndex);

         Host pageRotation = pageBox.GetDictionary(ColorTables.gdf);

         ExportTarget gstate = renderer.GetTarget();

         // Maps a point (x, y) to (x - cropBox.X, cropBox.Height + cropBox.Y - y). This flips Y so
         // the bottom of the crop box lands at the bottom of the bitmap.
         gstate.Transform = gstate.Transform.Multiply(new AffineMatrix(1, 0, 0, -1, -cropBox.X, cropBox.Height + cropBox.Y));

         System.Drawing.RectangleF printGraphicsRectangle = new System.Drawing.RectangleF(cropBox.X, cropBox.Y, cropBox.Width, cropBox.Height);
         // The starting clip region is the crop box in device space, so nothing the callbacks draw
         // can spill outside it.
         gstate.aerx = new System.Drawing.Region(printGraphicsRectangle);
         gstate.aerx.Transform(gstate.GetFlattenMatrix());

         // The same crop box is built as a flattened device-space polygon. Reverse flips its point
         // order and so its winding direction, and it becomes the first clip polygon for
         // IntersectClip.
         GraphicsPath path = new GraphicsPath();
         path.AddRectangle(cropBox);
         path.Flatten();
         path.Transform(gstate.GetFlattenMatrix());
         path.Reverse();

         // Must be set before Render, since clip operators met during rendering read it.
         pageClipPolygon = ToScaledPoints(path.PathPoints);

         renderer.Render(LayerFactory.GetPage(pageSource, pageIndex), pageRotation);
      }
      finally
      {
         if (graphics != null) graphics.Dispose();
      }

      int actualRotateAngle = rotation;

      // Rotation is applied to the finished intermediate bitmap, not to the drawing transforms, so
      // the callbacks always draw upright.
      switch (actualRotateAngle)
      {

         case 90:
            printGraphics = RotateClockwise(printGraphics, 90);
            break;
         case 180:
            printGraphics = RotateClockwise(printGraphics, 180);
            break;
         case 270:
            printGraphics = RotateClockwise(printGraphics, 270);
            break;
         default:
            break;
      }

      // Setup Graphics object
      graphics = Graphics.FromImage(bitmap);
      try
      {
         // Fill with Color.White
         graphics.FillRectangle(new SolidBrush(Color.White), (int)0, (int)0, bitmap.Width, bitmap.Height);

         // Setup unit and quality
         graphics.PageUnit = GraphicsUnit.Point;
         graphics.CompositingQuality = CompositingQuality.HighSpeed;
         graphics.CompositingMode = CompositingMode.SourceOver;

         // Draw interactive items
         graphics.TranslateTransform(posX, posY); // Lefting
         graphics.ScaleTransform(scaleWidth, scaleHeight); // Scaling
         // The page is drawn at its size in points, which GDI+ on Windows takes from the image's
         // resolution by itself and libgdiplus does not.
         graphics.DrawImage(printGraphics, new RectangleF(0, 0, printGraphics.Width * 72f / resolution, printGraphics.Height * 72f / resolution));
      }
      finally
      {
         if (graphics != null) graphics.Dispose();
      }

      // RotateClockwise may have replaced printGraphics, so this disposes whichever bitmap is
      // current; the source of a rotation is disposed there.
      printGraphics.Dispose();

      return bitmap;
   }

   /// <summary>
   /// Turns the page clockwise by drawing it into a new bitmap; Bitmap.RotateFlip corrupts
   /// memory under libgdiplus. The source bitmap is disposed.
   /// </summary>
   private static Bitmap RotateClockwise(Bitmap source, int angle)
   {
      // 90 and 270 swap width and height; for example, 1275x1650 turned by 90 becomes 1650x1275.
      bool swap = angle != 180;
      Bitmap result = new Bitmap(swap ? source.Height : source.Width, swap ? source.Width : source.Height, source.PixelFormat);
      result.SetResolution(source.HorizontalResolution, source.VerticalResolution);
      // Rotates about the centres: moves the origin to the result's centre, rotates, then shifts
      // back by half the source size, so the source lands exactly on the swapped canvas.
      using (Graphics rotated = Graphics.FromImage(result))
      {
         // Nearest-neighbour sampling with a half-pixel offset keeps a right-angle turn a pure
         // pixel move with no blending.
         rotated.InterpolationMode = InterpolationMode.NearestNeighbor;
         rotated.PixelOffsetMode = PixelOffsetMode.Half;
         rotated.TranslateTransform(result.Width / 2f, result.Height / 2f);
         rotated.RotateTransform(angle);
         rotated.TranslateTransform(-source.Width / 2f, -source.Height / 2f);
         rotated.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height));
      }
      source.Dispose();
      return result;
   }

   /// <summary>
   /// Converts to the clipper's integer form by multiplying by 10000 and truncating, so 12.34567
   /// becomes 123456 and about four decimal places survive.
   /// </summary>
   private List<ScaledPoint> ToScaledPoints(PointF[] inputPoint)
   {
      List<ScaledPoint> list = new List<ScaledPoint>(inputPoint.Length);
      for (int i = 0; i < inputPoint.Length; i++)
      {
         list.Add(new ScaledPoint((long)(inputPoint[i].X * 10000f), (long)(inputPoint[i].Y * 10000f)));
      }
      return list;
   }

   /// <summary>
   /// Inverse of ToScaledPoints: divides by 10000, so 123456 becomes 12.3456.
   /// </summary>
   private PointF[] ToPoints(List<ScaledPoint> list)
   {
      PointF[] array = new PointF[list.Count];
      for (int i = 0; i < list.Count; i++)
      {
         array[i].X = (float)list[i].X / 10000f;
         array[i].Y = (float)list[i].Y / 10000f;
      }
      return array;
   }

   /// <summary>
   /// Adds each subpath of the given path to the shared clipper as a separate polygon with the
   /// given role, either Clip or Subject.
   /// </summary>
   private void AddSubpaths(GraphicsPath pathClip, FlattenMode subPathFlag)
   {
      GraphicsPath path = new GraphicsPath();
      GraphicsPathIterator iterator = new GraphicsPathIterator(pathClip);
      iterator.Rewind();
      bool flag = false;
      // NextSubpath refills the same path object on each pass and returns 0 when no subpaths
      // remain.
      while (iterator.NextSubpath(path, out flag) > 0)
      {
         // Subpaths with two points or fewer enclose no area, so they are not given to the
         // clipper.
         if (path.PointCount <= 2) continue;

         clipper.aasb(ToScaledPoints(path.PathPoints), subPathFlag);
      }
      iterator.Dispose();
   }

   /// <summary>
   /// Replaces state.Path with the intersection of the current clip polygon and the given path. The
   /// path must already be in device space and flattened, because the clipper only takes straight
   /// edges.
   /// </summary>
   private void IntersectClip(ExportTarget state, GraphicsPath path)
   {
      FillRule fillRule;
      List<PrintTitlesData> edges;
      PointF[] points;
      PointF[][] array2;

      // An empty path leaves state.Path unchanged.
      if (path.PointCount == 0)
      {
         return;
      }
      else
      {
         // The subject's fill rule follows the path's fill mode, so ClipWinding gives NonZero and
         // ClipAlternate gives EvenOdd.
         fillRule = path.FillMode == FillMode.Winding ? FillRule.NonZero : FillRule.EvenOdd;

         // The clipper is shared across calls, and this call comes before any polygon is added for
         // this intersection.
         clipper.__n0eeeb508002f4ede77608d2d();

         // Add PathCrop
         if (state.Path.PointCount > 0)
         {
            AddSubpaths(state.Path, FlattenMode.Clip);
         }
         else
         {
            clipper.aasb(pageClipPolygon, FlattenMode.Clip);
         }

         AddSubpaths(path, FlattenMode.Subject);

         edges = new List<PrintTitlesData>();
         clipper.aezp(ClipMode.Intersection, edges, fillRule, FillRule.Positive);

         // state.Path is rebuilt from the result polygons only, replacing the previous clip
         // outline.
         state.Path.Reset();
         foreach (PrintTitlesData current in edges)
         {
            // Appends the first point to the outer ring so the polygon handed to AddPolygon ends
            // where it starts.
            current.rows.Add(current.rows[0]);
            // Results with holes have their hole rings merged into the outer ring by
            // PolygonBuilder.MergeHoles, giving one point list for AddPolygon.
            if (current.holes.Count > 0)
            {
               PointF[] outer = ToPoints(current.rows);
               array2 = new PointF[current.holes.Count][];
               for (int i = 0; i < current.holes.Count; i++)
               {
                  array2[i] = ToPoints(current.holes[i]);
               }
               points = PolygonBuilder.MergeHoles(outer, array2);
            }
            else
            {
               points = ToPoints(current.rows);
            }
            state.Path.AddPolygon(points);
         }

         return;
      }
   }



   /// <summary>
   /// Drops any text outlines gathered since the last Emit.
   /// </summary>
   public void AcceptTarget(ExportTarget target)
   {
      // restore current path
      textClipPath.Reset();
      return;
   }

   /// <summary>
   /// Text drawn with a render mode above 3 adds its outline to textClipPath in Accept. This
   /// intersects those outlines into the target's clip region, then clears them so they apply once.
   /// </summary>
   public void Emit(ExportTarget target)
   {
      // Intersect it with the path for the clipping region
      if (textClipPath.PointCount > 0)
      {
         target.aerx.Intersect(textClipPath);
         textClipPath.Reset();
      }
      return;
   }

   /// <summary>
   /// Draws a linear or radial shading into the given path, which is already in device space. Each
   /// kind is rendered into a temporary ARGB bitmap sized to the path bounds and then drawn into
   /// the shared graphics. Shadings of any other type draw nothing.
   /// </summary>
   private void FillShading(ExportTarget gstateCore, FillElement shading, GraphicsPath pathRectangle, System.Drawing.Drawing2D.Matrix transformMatrix)
   {
      if (shading is LinearFillElement)
      {
         LinearFillElement axiaShading = shading as LinearFillElement;

         // Create bitmap
         RectangleF boundsRect = pathRectangle.GetBounds();
         float cx = System.Math.Abs(boundsRect.Width);
         float cy = System.Math.Abs(boundsRect.Height);

         // Bitmap size in pixels at the output DPI; for example, a 200x100 pt bound at 144 dpi
         // gives 400x200 px. A zero size on either side returns without drawing.
         int nWidth = (int)(cx / 72 * options.GetResolution());
         int nHeight = (int)(cy / 72 * options.GetResolution());

         if ((nWidth == 0) || (nHeight == 0)) return;

         Bitmap axialShadingBitmap = new Bitmap(nWidth, nHeight, PixelFormat.Format32bppArgb);
         axialShadingBitmap.SetResolution(options.GetResolution(), options.GetResolution());

         Graphics axialShadingGraphics = Graphics.FromImage(axialShadingBitmap);

         try
         {
            axialShadingGraphics.PageUnit = GraphicsUnit.Point;
            axialShadingGraphics.CompositingQuality = CompositingQuality.HighSpeed;
            axialShadingGraphics.CompositingMode = CompositingMode.SourceOver;

            // The matrix first moves the bounds' corner to the bitmap origin. The shading's own
            // matrix from hfv and then transformMatrix are multiplied in with Matrix.Multiply's
            // default prepend order.
            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
            matrix.Translate(-boundsRect.Left, -boundsRect.Top);
            GraphicsPath pathRectCopy = new GraphicsPath(pathRectangle.FillMode);
            pathRectCopy.AddPath(pathRectangle, false);
            // The copy of the path is moved into bitmap space before the shading matrices are
            // added, so it is filled at the right place.
            pathRectCopy.Transform(matrix);   // reuse, to restore clipping path later

            matrix.Multiply(axiaShading.hfv());
            matrix.Multiply(transformMatrix);

            // The axis end points are read from obv[0..3] and mapped into bitmap space with the
            // full matrix.
            PointF edgeStartPoint = new PointF(axiaShading.obv[0], axiaShading.obv[1]);
            PointF edgeEndPoint = new PointF(axiaShading.obv[2], axiaShading.obv[3]);

            PointF[] points = new PointF[] { edgeStartPoint, edgeEndPoint };
            matrix.TransformPoints(points);

            edgeStartPoint = points[0];
            edgeEndPoint = points[1];

            // Need to extend line to cover image
            float extendSubstantially
                              = Math.Max(cx, cy);
            float distance = (float)Math.Sqrt((edgeEndPoint.X - edgeStartPoint.X) * (edgeEndPoint.X - edgeStartPoint.X) + (edgeEndPoint.Y - edgeStartPoint.Y) * (edgeEndPoint.Y - edgeStartPoint.Y));
            PointF extendedPointsStart = new PointF(
                  edgeStartPoint.X - extendSubstantially * (edgeEndPoint.X - edgeStartPoint.X) / distance,
                  edgeStartPoint.Y - extendSubstantially * (edgeEndPoint.Y - edgeStartPoint.Y) / distance);
            PointF extendedPointsEnd = new PointF(
                  edgeEndPoint.X + extendSubstantially * (edgeEndPoint.X - edgeStartPoint.X) / distance,
                  edgeEndPoint.Y + extendSubstantially * (edgeEndPoint.Y - edgeStartPoint.Y) / distance);

            LinearGradientBrush axialShadingBrush = new LinearGradientBrush(extendedPointsStart, extendedPointsEnd,
                             Color.Empty, Color.Empty);

            axialShadingBrush.InterpolationColors = axiaShading.obz(1000, extendSubstantially / distance, extendSubstantially / distance);

            // Flips the bitmap's drawing vertically.
            axialShadingGraphics.TranslateTransform(0, boundsRect.Height);
            axialShadingGraphics.ScaleTransform(1, -1);

            GraphicsPath bboxRectPath = new GraphicsPath();
            // A non-empty klx rectangle is mapped with the same matrix and limits the fill.
            // Otherwise the whole bitmap is allowed.
            if (axiaShading.klx != RectangleF.Empty)
            {
               bboxRectPath.AddRectangle(axiaShading.klx);
               bboxRectPath.Transform(matrix);
            }
            else
            {
               bboxRectPath.AddRectangle(new RectangleF(0, 0, cx, cy));
            }

            Region axiaShadingRegion = new Region(bboxRectPath);
            axialShadingGraphics.Clip = axiaShadingRegion;

            axialShadingGraphics.FillPath(axialShadingBrush, pathRectCopy);
         }
         finally
         {
            if (axialShadingGraphics != null) axialShadingGraphics.Dispose();
         }
         // A negative height with the bottom edge as the origin flips the bitmap again while
         // placing it back over the path bounds.
         RectangleF shadingBoundsRect = new RectangleF(boundsRect.Left, boundsRect.Bottom, boundsRect.Width, -boundsRect.Height);
         graphics.DrawImage(axialShadingBitmap, shadingBoundsRect);
      }
      else if (shading is RadialFillElement)
      {
         // Create bitmap
         RadialFillElement radial = (RadialFillElement)shading;
         RectangleF boundsRect = pathRectangle.GetBounds();
         float cx = System.Math.Abs(boundsRect.Width);
         float cy = System.Math.Abs(boundsRect.Height);

         int nWidth = (int)(cx / 72 * options.GetResolution());
         int nHeight = (int)(cy / 72 * options.GetResolution());
         if ((nWidth == 0) || (nHeight == 0)) return;
         Bitmap radialShadingBitmap = new Bitmap(nWidth, nHeight, PixelFormat.Format32bppArgb);
         radialShadingBitmap.SetResolution(options.GetResolution(), options.GetResolution());

         Graphics radialShadingGraphics = Graphics.FromImage(radialShadingBitmap);

         try
         {
            radialShadingGraphics.PageUnit = GraphicsUnit.Point;
            radialShadingGraphics.CompositingQuality = CompositingQuality.HighSpeed;
            radialShadingGraphics.CompositingMode = CompositingMode.SourceOver;

            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
            matrix.Translate(-boundsRect.Left, -boundsRect.Top);
            GraphicsPath pathRectCopy = new GraphicsPath(pathRectangle.FillMode);
            pathRectCopy.AddPath(pathRectangle, false);
            pathRectCopy.Transform(matrix);   // reuse, to restore clipping path later

            matrix.Multiply(radial.hfv());
            matrix.Multiply(transformMatrix);

            // The centre from sjb[0], sjb[1] is mapped as a point. The radii sjb[2] and sjb[5] are
            // mapped with TransformVectors, which leaves out translation, and their lengths are
            // taken.
            PointF[] points = new PointF[] { new PointF(radial.sjb[0], radial.sjb[1]) };
            matrix.TransformPoints(points);
            PointF cp0 = points[0];

            points = new PointF[] { new PointF(radial.sjb[2], 0), new PointF(radial.sjb[5], 0) };
            matrix.TransformVectors(points);
            float r0 = (float)Math.Sqrt(points[0].X * points[0].X + points[0].Y * points[0].Y);
            float r1 = (float)Math.Sqrt(points[1].X * points[1].X + points[1].Y * points[1].Y);
            // The gradient ellipse uses the larger radius. The smaller radius over the radius
            // difference goes to sjf; for r0 = 10 and r1 = 50 that is 10 / 40 = 0.25.
            float R = Math.Max(r0, r1);
            float r = Math.Min(r0, r1);

            float divider = (float)Math.Abs(r1 - r0);

            GraphicsPath ellipsePath = new GraphicsPath();
            ellipsePath.AddEllipse(cp0.X - R, cp0.Y - R, R * 2, R * 2);

            PathGradientBrush linearGradientBrush = new PathGradientBrush(ellipsePath);
            Color centerColor;
            linearGradientBrush.InterpolationColors = radial.sjf(1000, r / divider, out centerColor);

            radialShadingGraphics.TranslateTransform(0, boundsRect.Height);
            radialShadingGraphics.ScaleTransform(1, -1);

            GraphicsPath bboxRectPath = new GraphicsPath();
            if (radial.klx != RectangleF.Empty)
            {
               bboxRectPath.AddRectangle(radial.klx);
               bboxRectPath.Transform(matrix);
            }
            else
            {
               bboxRectPath.AddRectangle(new RectangleF(0, 0, cx, cy));
            }

            Region radialShadingRegion = new Region(bboxRectPath);
            radialShadingGraphics.Clip = radialShadingRegion;

            // need to process "centerColor" which, if not empty, is used from the start of the inside circle
            // and then fades into the rest of the shading
            if (!centerColor.IsEmpty)
            {
               GraphicsPath path = new GraphicsPath();
               path.AddEllipse(new RectangleF(cp0.X - r, cp0.Y - r, r * 2, r * 2));
               Region region = radialShadingRegion.Clone();
               region.Exclude(path);
               radialShadingGraphics.Clip = region;
               radialShadingGraphics.FillPath(new SolidBrush(centerColor), pathRectCopy);
               radialShadingGraphics.Clip = radialShadingRegion;
            }
            else if (!radial.klw.IsEmpty)
            {
               radialShadingGraphics.FillPath(new SolidBrush(radial.klw), pathRectCopy);
            }

            radialShadingGraphics.FillPath(linearGradientBrush, pathRectCopy);
         }
         finally
         {
            if (radialShadingGraphics != null) radialShadingGraphics.Dispose();
         }
         RectangleF shadingBoundsRect = new RectangleF(boundsRect.Left, boundsRect.Bottom, boundsRect.Width, -boundsRect.Height);
         graphics.DrawImage(radialShadingBitmap, shadingBoundsRect);
      }
   }

   /// <summary>
   /// Fills currentPath with the state's pattern. The path copy is moved into device space here, so
   /// FillShading receives an identity matrix instead of the state's matrix.
   /// </summary>
   private void FillPatternPath(ExportTarget state, System.Drawing.Drawing2D.Matrix matrix)
   {

      GraphicsPath graphicsPath = new GraphicsPath(this.currentPath.FillMode);
      graphicsPath.AddPath(this.currentPath, false);
      graphicsPath.Transform(matrix);

      this.FillShading(state, ((object)state.Paint as PatternPaint).Pattern, graphicsPath, new System.Drawing.Drawing2D.Matrix());

      return;
   }

   public void Accept(ColorSpace item)
   {
      // Draws one glyph as a filled outline. It returns without drawing when options.alhl() is
      // false, when pqd or pqe of the text matrix is zero, or when there is no font, a font size
      // of 0, render mode 3, or no GDI+ font from the font program.
      if (!this.options.alhl()) return;

      // Drawing a text
      ExportTarget state = item.GetState();
      AffineMatrix textMatrix = item.GetMatrix();

      if ((textMatrix.pqd() == 0.0f) || (textMatrix.pqe() == 0.0f)) return;

      char glyph = (char)item.GetCodePoint();

      if (((state.Font == null) || (state.RenderMode == 3)) || (state.FontSize == 0.0f)) return;

      Font font = state.Font.GetProgram().GetFont();
      if (font == null) return;

      Color color = state.GetFillColor();

      // Fill text with color default
      SolidBrush fillTextBrush;
      // An empty fill colour falls back to black.
      if (!color.IsEmpty) // render text according to color in resource
         fillTextBrush = new SolidBrush(color);
      else
         fillTextBrush = new SolidBrush(Color.Black);

      // Set clipping
      Region clipRegion = state.aerx;
      this.graphics.Clip = clipRegion;

      //	PDF files are in user space. User spaces are mathematical space in which the PDF 
      //	content will be drawn on an abstract device. Translating from user space to device space
      //	can be done through transforms. In C# one can apply a number of 2D transform functions.
      //	The main thing to note is that Y (references from the bottom) axis in the PDF user space 
      //	is different from the one in the C# device space.
      System.Drawing.Drawing2D.Matrix mat = new System.Drawing.Drawing2D.Matrix(textMatrix[0], textMatrix[1], -textMatrix[3], -textMatrix[4], textMatrix[6], textMatrix[7]);

      int emHeight = font.FontFamily.GetEmHeight(font.Style);
      int cellAscent = font.FontFamily.GetCellAscent(font.Style);

      // Converts font units to text space; for example, a size of 12 with an em height of 2048
      // gives about 0.00586, and a cell ascent of 1854 gives an ascent of about 10.86.
      float factor = state.FontSize / emHeight;

      float ascent = cellAscent * factor;

      // Moves from GDI+'s top-of-cell drawing origin to the baseline (the cell ascent below it)
      // and applies the state's vertical offset (aerv).
      mat.Translate(0.0f, -ascent - state.Rise);

      // The font's width for this character is in thousandths of the text size, so 500 becomes
      // 0.5.
      float healdedGlySpacing = state.Font.GetProgram().GetCharacterWidth((int)glyph) / 1000.0f;

      // A zero advance from the item falls back to that width, or to the font's default width when
      // the character width is also zero.
      float factorTrans = item.GetAdvance();
      if (((double)factorTrans) == 0) factorTrans = ((healdedGlySpacing != 0.0) ? healdedGlySpacing : (state.Font.GetDefaultWidth() / 1000.0f));


      // sx stretches the outline so its width matches the advance; an advance of 0.6 over a width
      // of 0.5 gives 1.2. With no character width there is no stretch.
      float sx = ((float)healdedGlySpacing != 0.0) ? factorTrans / (float)healdedGlySpacing : 1.0f;

      // The glyph is drawn as its outline, made at the em height in font units (whole units, as
      // libgdiplus rounds text metrics to them) and scaled to the font size: libgdiplus's
      // DrawString leaves the page's resolution out of a glyph's size and its place.
      GraphicsPath path = new GraphicsPath(FillMode.Winding);
      path.AddString(glyph.ToString(), font.FontFamily, (int)font.Style, emHeight, new PointF(0.0f, 0.0f), StringFormat.GenericTypographic);

      //	apply transforms to path
      System.Drawing.Drawing2D.Matrix matPath = new System.Drawing.Drawing2D.Matrix();
      matPath.Multiply(mat);
      matPath.Scale(sx * factor, factor);
      path.Transform(matPath);

      // Render modes above 3 also add the outline to the text clip for Emit. Mode 7 only clips, so
      // it returns before filling.
      if (state.RenderMode > 3)
      {
         if (path.PointCount > 0)
            this.textClipPath.AddPath(path, false);

         if (state.RenderMode == 7) // Clip text
         {
            return;
         }
      }

      // The outline is already in final coordinates, so the fill uses an identity transform.
      this.graphics.ResetTransform();
      SmoothingMode smoothing = this.graphics.SmoothingMode;
      this.graphics.SmoothingMode = SmoothingMode.AntiAlias;
      this.graphics.FillPath(fillTextBrush, path);
      this.graphics.SmoothingMode = smoothing;
      if (fillTextBrush != null) fillTextBrush.Dispose();

      this.graphics.ResetTransform();
      // A new Region is unbounded, so the next callback starts with no clip until it sets its own.
      this.graphics.Clip = new Region();
   }

   /// <summary>
   /// Handles one path command. It builds a pen and brush from the state, sets the clip from
   /// state.aerx and reads the flatten matrix, then either extends currentPath or paints or clips
   /// with it.
   /// </summary>
   public void AcceptFormat(PathCommand command)
   {
      ExportTarget state;
      Pen pen = new Pen(Color.Black);
      System.Drawing.Drawing2D.Matrix matrix;
      Brush brush = new SolidBrush(Color.White);

      state = command.GetState();

      pen = new Pen(state.GetStrokeColor(), state.LineWidth);

      // No dash array means a solid line. A single-entry array gives GDI+'s dotted style, and two
      // or more entries set the dash pattern and offset.
      if ((state.DashArray == null) || (state.DashArray.Length == 0))
      {
         pen.DashStyle = DashStyle.Solid;
      }
      else if (state.DashArray.Length > 1)
      {
         pen.DashOffset = state.DashOffset;
         pen.DashPattern = ((float[])state.DashArray.Clone());
      }
      else
      {
         pen.DashStyle = DashStyle.Dot;
      }

      // Line cap 1 is round, 2 is square and any other value is flat; the same cap is used at both
      // ends.
      switch (state.LineCap)
      {
         case 1:
            pen.StartCap = LineCap.Round;
            break;
         case 2:
            pen.StartCap = LineCap.Square;
            break;
         default:
            pen.StartCap = LineCap.Flat;
            break;
      }

      pen.EndCap = pen.StartCap;

      // Line join 1 is round and 2 is bevel; any other value gives a miter with the state's miter
      // limit.
      switch (state.LineJoin)
      {
         case 1:
            pen.LineJoin = LineJoin.Round;
            break;
         case 2:
            pen.LineJoin = LineJoin.Bevel;
            break;
         default:
            pen.LineJoin = LineJoin.Miter;
            pen.MiterLimit = state.MiterLimit;
            break;
      }

      brush = new SolidBrush(state.GetFillColor());

      // Set clipping
      Region clipRegion = state.aerx;
      this.graphics.Clip = clipRegion;

      matrix = state.GetFlattenMatrix();

      switch (command.GetOperator())
      {
         case (PathCommand.PathOp.Move):
            this.currentPoint = new PointF(command.GetOperands()[0], command.GetOperands()[1]);
            this.currentPath.StartFigure();
            break;
         case (PathCommand.PathOp.Line):
            {
               PointF pointF = new PointF(command.GetOperands()[0], command.GetOperands()[1]);
               // A line to the current point adds nothing, so zero-length segments are left out of
               // the path.
               if (pointF != this.currentPoint)
               {
                  this.currentPath.AddLine(this.currentPoint, pointF);
                  this.currentPoint = this.currentPath.GetLastPoint();
               }
            }
            break;
         case (PathCommand.PathOp.Curve):
            {
               PointF point12 = new PointF(command.GetOperands()[0], command.GetOperands()[1]);
               PointF point2 = new PointF(command.GetOperands()[2], command.GetOperands()[3]);
               PointF t = new PointF(command.GetOperands()[4], command.GetOperands()[5]);
               this.currentPath.AddBezier(this.currentPoint, point12, point2, t);
               this.currentPoint = this.currentPath.GetLastPoint();
            }
            break;
         case (PathCommand.PathOp.CurveFromCurrent):
            {
               PointF point2 = new PointF(command.GetOperands()[0], command.GetOperands()[1]);
               PointF t = new PointF(command.GetOperands()[2], command.GetOperands()[3]);
               // This curve form reuses the current point as the first control point.
               this.currentPath.AddBezier(this.currentPoint, this.currentPoint, point2, t);
               this.currentPoint = this.currentPath.GetLastPoint();
            }
            break;
         case (PathCommand.PathOp.CurveToEnd):
            {
               PointF point12 = new PointF(command.GetOperands()[0], command.GetOperands()[1]);
               PointF t = new PointF(command.GetOperands()[2], command.GetOperands()[3]);
               // This curve form reuses the end point as the second control point.
               this.currentPath.AddBezier(this.currentPoint, point12, t, t);
               this.currentPoint = this.currentPath.GetLastPoint();
            }
            break;
         case (PathCommand.PathOp.Rectangle):
            {
               float x = command.GetOperands()[0];
               float y = command.GetOperands()[1];
               float cx = command.GetOperands()[2];
               // A zero width or height becomes half the line width so the rectangle still shows.
               // A negative size is flipped to be positive: x = 100 with width -20 becomes x = 80
               // with width 20.
               if (cx == 0.0f)
               {
                  cx = state.LineWidth / 2.0f;
               }
               if (cx < 0.0f)
               {
                  x += cx;
                  cx = -cx;
               }

               float cy = command.GetOperands()[3];
               if (cy == 0.0f)
               {
                  cy = state.LineWidth / 2.0f;
               }
               if (cy < 0.0f)
               {
                  y += cy;
                  cy = -cy;
               }

               if (cx == 0.0f || cy == 0.0f)
                  break;

               this.currentPath.AddRectangle(new RectangleF(x, y, cx, cy));

               this.currentPoint = this.currentPath.GetLastPoint();
               break;
            }
         case (PathCommand.PathOp.Close):
            this.currentPath.CloseFigure();
            break;
         // Path coordinates are in user space, so the flatten matrix is set as the graphics
         // transform before drawing; the path is then cleared for the next figure.
         case (PathCommand.PathOp.Stroke): //	Stroke path
            this.graphics.Transform = matrix;
            this.graphics.DrawPath(pen, this.currentPath);
            this.currentPath.Reset();
            break;
         // Finish path
         case (PathCommand.PathOp.CloseStroke):
            this.currentPath.CloseFigure();
            this.graphics.Transform = matrix;
            this.graphics.DrawPath(pen, this.currentPath);
            this.currentPath.Reset();
            break;
         // Fill current path
         case (PathCommand.PathOp.FillWinding):
            {
               this.currentPath.FillMode = FillMode.Winding;

               // When alyy() is true the fill goes through FillPatternPath; otherwise the path is
               // filled with the state's fill colour.
               bool convert = state.alyy();
               // Convert to image
               if (convert)
               {
                  FillPatternPath(state, matrix);
               }
               else
               {
                  this.graphics.Transform = matrix;
                  this.graphics.FillPath(brush, this.currentPath);
               }
            }
            this.currentPath.Reset();
            break;
         // Fill current path by the even-odd rule
         case (PathCommand.PathOp.FillAlternate):
            {
               this.currentPath.FillMode = FillMode.Alternate;

               bool convert2 = state.alyy();
               // Convert to image
               if (convert2)
               {
                  FillPatternPath(state, matrix);
               }
               else
               {
                  this.graphics.Transform = matrix;
                  this.graphics.FillPath(brush, this.currentPath);
               }
            }
            this.currentPath.Reset();
            break;
         case (PathCommand.PathOp.FillStroke):
            {
               this.currentPath.FillMode = FillMode.Winding;

               bool convert = state.alyy();
               // Convert to image
               if (convert)
               {
                  // FillPatternPath draws the shading bitmap while the transform is still cleared
                  // from the previous callback, so the matrix is set only afterwards for the
                  // stroke.
                  FillPatternPath(state, matrix);
                  this.graphics.Transform = matrix;
               }
               else
               {
                  this.graphics.Transform = matrix;
                  this.graphics.FillPath(brush, this.currentPath);
               }
               this.graphics.DrawPath(pen, this.currentPath);
               this.currentPath.Reset();
            }
            break;
         case (PathCommand.PathOp.FillStrokeAlternate):
            {
               this.currentPath.FillMode = FillMode.Alternate;

               bool convert = state.alyy();
               // Convert to image
               if (convert)
               {
                  FillPatternPath(state, matrix);
                  this.graphics.Transform = matrix;
               }
               else
               {
                  this.graphics.Transform = matrix;
                  this.graphics.FillPath(brush, this.currentPath);
               }
               this.graphics.DrawPath(pen, this.currentPath);
               this.currentPath.Reset();
            }
            break;

         case (PathCommand.PathOp.CloseFillStroke):   // Fill & stroke path and close it
            {
               this.currentPath.CloseFigure();

               this.currentPath.FillMode = FillMode.Winding;

               bool convert = state.alyy();
               // Convert to image
               if (convert)
               {
                  FillPatternPath(state, matrix);
                  this.graphics.Transform = matrix;
               }
               else
               {
                  this.graphics.Transform = matrix;
                  this.graphics.FillPath(brush, this.currentPath);
               }
               this.graphics.DrawPath(pen, this.currentPath);
               this.currentPath.Reset();
            }
            break;
         case (PathCommand.PathOp.CloseFillStrokeAlternate):
            {
               this.currentPath.CloseFigure();

               this.currentPath.FillMode = FillMode.Alternate;

               bool convert = state.alyy();
               // Convert to image
               if (convert)
               {
                  FillPatternPath(state, matrix);
                  this.graphics.Transform = matrix;
               }
               else
               {
                  this.graphics.Transform = matrix;
                  this.graphics.FillPath(brush, this.currentPath);
               }
               this.graphics.DrawPath(pen, this.currentPath);
               this.currentPath.Reset();
            }
            break;

         case (PathCommand.PathOp.ClipAlternate):     // Clip to current path
            {
               // Clipping moves currentPath into device space and flattens it in place, as
               // IntersectClip needs. The path is not reset here, so the command that follows sees
               // it already transformed.
               this.currentPath.FillMode = FillMode.Alternate;
               this.currentPath.Transform(matrix);
               this.currentPath.Flatten();
               if (this.currentPath.PointCount > 0)
               {
                  // clipRegion is the state's aerx region object, so this narrows the state's
                  // drawing clip, while IntersectClip updates the state's clip polygon.
                  clipRegion.Intersect(this.currentPath);
                  this.IntersectClip(state, this.currentPath);
               }

            }
            break;
         case (PathCommand.PathOp.ClipWinding):
            {
               this.currentPath.FillMode = FillMode.Winding;
               this.currentPath.Transform(matrix);
               this.currentPath.Flatten();
               if (this.currentPath.PointCount > 0)
               {
                  clipRegion.Intersect(this.currentPath);
                  this.IntersectClip(state, this.currentPath);
               }
            }
            break;
         // Any other operator discards the path without painting.
         default:
            this.currentPath.Reset();
            break;
      }

      // Both were replaced from the state above, so only these last instances are disposed here.
      if (pen != null)
         pen.Dispose();
      if (brush != null)
         brush.Dispose();

      this.graphics.ResetTransform();
      this.graphics.Clip = new Region();
      return;
   }

   /// <summary>
   /// Draws an image command. A missing decoder, an exception while decoding, or a null image all
   /// return without drawing.
   /// </summary>
   public void AcceptHeader(ImageCommand command)
   {
      ImageDecoder decoder = command.ahuj();
      if (decoder == null)
         return;

      ExportTarget state = command.GetTarget();

      Image image;

      try
      {
         image = decoder.Render(state);
      }
      catch (Exception)
      {
         return;
      }

      if (image == null) return;

      Region clipRegion = state.aerx;
      this.graphics.Clip = clipRegion;
      this.graphics.Transform = state.GetFlattenMatrix();

      // The image fills the unit square, with its top row at y = 1 and a height of -1; the flatten
      // matrix then places that square on the page.
      this.graphics.DrawImage(image, new RectangleF(0, 1, 1, -1));
      this.graphics.ResetTransform();
      this.graphics.Clip = new Region();
   }

   /// <summary>
   /// Fills the state's clip path with the item's shading, using the state's flatten matrix. The
   /// cast throws InvalidCastException if the shading is not a FillElement.
   /// </summary>
   public void AcceptBitmap(Bitmap2 item)
   {
      // Filling an area with a shading pattern
      ExportTarget state = item.hbj();
      PatternInfo shading = item.ahjx();
      FillShading(state, (FillElement)shading, state.Path, state.GetFlattenMatrix());
   }
}
