/*
 * Renders a multi-layer point symbol into a square PNG file. ExportSymbolImage walks the enabled
 * symbol layers in order. Vector and character markers draw through one Graphics that
 * GetOrCreateGraphics creates lazily over the bitmap, while a picture marker decodes its embedded
 * base64 image into the bitmap only when none exists yet. RenderTarget is passed by ref so that
 * the lazily created bitmap and graphics survive from layer to layer. The image is flipped
 * vertically and saved, and a Result holding the symbol size divided by 32 is returned whether or
 * not anything was drawn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SymbolRenderer
    {
        #region Private Constants
        /// <summary>
        /// Reference size, in symbol units, used as the divisor of the returned ratio.
        /// </summary>
        private const float Height = 32;
        /// <summary>
        /// Pixels per symbol size unit, so a symbol of size 4 renders 40 pixels square.
        /// </summary>
        private const float UnitMultiplier = 10.0f;
        #endregion Private Constants

        #region Internal Methods
        /// <summary>
        /// The symbol must be a CIMMultiLayerSymbol, otherwise ArgumentNullException is thrown, and
        /// the path must be non-empty.
        /// </summary>
        internal Result ExportSymbolImage(CIMSymbol symbol, string path)
        {
            RenderTarget target = default;

            CIMMultiLayerSymbol multiLayerSymbol = symbol as CIMMultiLayerSymbol;

            if (multiLayerSymbol == null)
                throw new ArgumentNullException("aorMultilayerSymbol");

            ArgumentException.ThrowIfNullOrEmpty(path, nameof(path));

            CIMSymbolLayer[] layers = multiLayerSymbol.SymbolLayers;

            target.Bitmap = null;
            target.Graphics = null;
            int symbolSize = (int)Math.Floor(multiLayerSymbol.GetSize());

            double pixelSize = multiLayerSymbol.GetSize() * UnitMultiplier;

            // Fractions are floored. For example, size 4.25 gives 42.5, which becomes a 42-pixel
            // bitmap.
            target.SizePixels = (int)Math.Floor(pixelSize);

            // symbolSize is an int and Height a float, so this division is not integer division. A
            // size of 16.7 floors to 16 and gives ratio 0.5.
            double ratio = symbolSize / Height;

            foreach (CIMSymbolLayer layer in layers)
            {
                if (layer.Enable == false)
                    continue;

                if (layer is CIMVectorMarker vectorMarker)
                {
                    // Passing the target by ref keeps the bitmap and Graphics created here for
                    // later layers.
                    DrawVectorMarker(vectorMarker, GetOrCreateGraphics(ref target), multiLayerSymbol.GetSize());
                
                    continue;
                }

                if (layer is CIMPictureMarker pictureMarker)
                {
                    // Takes the text between "[base64," and the closing "]", keeps only the part
                    // after the last '/', and base64-decodes that into image bytes.
                    using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(Regex.Match(Regex.Match(pictureMarker.URL, "(?<=\\[base64,).*(?=\\])", RegexOptions.Singleline).Value, @"[^/]*$").Value)))
                    {
                        // The picture is used only if no bitmap exists yet. A picture after a
                        // drawn layer is ignored, while later vector or character layers draw on
                        // top of an earlier picture.
                        if (target.Bitmap == null)
                            target.Bitmap = new System.Drawing.Bitmap(System.Drawing.Bitmap.FromStream(ms), new System.Drawing.Size(target.SizePixels, target.SizePixels));

                    }
                    continue;
                }

                if (layer is CIMCharacterMarker characterMarker)
                {
                    DrawCharacterMarker(characterMarker, GetOrCreateGraphics(ref target), multiLayerSymbol.GetSize());

                    continue;
                }
            }

            // When no layer produced a bitmap, no file is written, but the ratio is still
            // returned.
            if (target.Bitmap == null)
            {
                return new Result(ratio);
            }

            // Drawing used symbol coordinates where Y grows upward, while bitmap rows grow
            // downward, so the image is mirrored top to bottom before saving.
            target.Bitmap.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipY);
            target.Bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Png);

            if (target.Graphics != null)
                target.Graphics.Dispose();
            if (target.Bitmap != null)
                target.Bitmap.Dispose();

            return new Result(ratio);
        }
        /// <summary>
        /// Each graphic is scaled so that the larger side of its extent fills dimension pixels,
        /// reduced by markerSize / size. A non-null scale argument overrides that computed value
        /// for every graphic.
        /// </summary>
        public void DrawVectorMarker(CIMVectorMarker marker, System.Drawing.Graphics graphics, double size, float? scale = null)
        {
            double markerSize = marker.Size;
            int dimension = (int)Math.Floor(markerSize * UnitMultiplier);
            
            foreach (CIMMarkerGraphic markerGraphic in marker.MarkerGraphics)
            {                
                Envelope extent = markerGraphic.Geometry.Extent;
                double width = extent.Width;
                double height = extent.Height;
                double maxExtent = Math.Max(width, height);
                // For example, dimension 40 (size 4), a largest extent side of 20, marker size 4
                // and outer size 8 give 40 / 20 * 0.5 = 1.
                float drawingScale = scale ?? (float)(dimension / maxExtent * (markerSize / size));
                CIMSymbol graphicSymbol = markerGraphic.Symbol;
                CIMPointSymbol pointSymbol = graphicSymbol as CIMPointSymbol;

                if (pointSymbol != null)
                {
                    CIMSymbolLayer[] pointLayers = pointSymbol.SymbolLayers;
                    // Gathers the extents of all graphics inside nested vector-marker layers and
                    // drops null extents. First() below needs at least one extent to exist.
                    IEnumerable<Envelope> extents = from pointLayer in pointLayers
                                                    from graphic in ((pointLayer as CIMVectorMarker)?.MarkerGraphics ?? Enumerable.Empty<CIMMarkerGraphic>())
                                                    select graphic.Geometry.Extent into graphicExtent
                                                    where graphicExtent != null
                                                    select graphicExtent;
                    Envelope unionExtent = new EnvelopeBuilderEx(extents.First()).ToGeometry();

                    foreach (Envelope item in extents)
                        unionExtent = unionExtent.Union(item);

                    double unionDimension = Math.Max(unionExtent.Width, unionExtent.Height);
 
                    // Layers are walked from last to first, so the last layer is painted first and
                    // the first layer ends up on top.
                    for (int r = pointLayers.Length - 1; r >= 0; r--)
                    {
                        if (!(pointLayers[r] is CIMVectorMarker layerMarker))
                            continue;

                        drawingScale = (float)(dimension / unionDimension * (markerSize / size));

                        // The last layer is scaled by the width of its first graphic, while every
                        // other layer uses the larger side of the union extent.
                        if (r == pointLayers.Length - 1)
                            drawingScale = (float)(dimension / layerMarker.MarkerGraphics[0].Geometry.Extent.Width * (markerSize / size));

                        // Recurses with the nested symbol's size and the fixed scale, so all
                        // graphics of that layer share one scale.
                        DrawVectorMarker(layerMarker, graphics, pointSymbol.GetSize(), drawingScale);
                    }
                    continue;
                }

                CIMPolygonSymbol polygonSymbol = graphicSymbol as CIMPolygonSymbol;

                if (polygonSymbol != null)
                {
                    // If several stroke or fill layers exist, the last one of each kind wins. A
                    // CIM alpha of 0–100 is multiplied by 2.55, so 100 becomes 255 and 50 becomes
                    // 127.
                    System.Drawing.Pen pen = null;
                    System.Drawing.SolidBrush brush = null;
                    
                    foreach (CIMSymbolLayer layer in polygonSymbol.SymbolLayers)
                    {
                        CIMSolidStroke stroke = layer as CIMSolidStroke;

                        if (stroke != null)
                        {
                            CIMRGBColor strokeColor = stroke.Color as CIMRGBColor;

                            // The stroke width in symbol units is used directly as the pen width,
                            // before the path transform is applied. The color is expected to be an
                            // RGB color.
                            pen = new System.Drawing.Pen(System.Drawing.Color.FromArgb((int)(2.55 * strokeColor.Alpha), (int)strokeColor.R, (int)strokeColor.G, (int)strokeColor.B), (float)stroke.Width);

                            continue;
                        }

                        if (layer is CIMSolidFill solidFill)
                        {
                            CIMRGBColor fillColor = solidFill.Color as CIMRGBColor;

                            brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb((int)(2.55 * fillColor.Alpha), (int)fillColor.R, (int)fillColor.G, (int)fillColor.B));
                        }
                    }

                    Polygon polygon = (markerGraphic.Geometry as Polygon);

                    if (polygon != null)
                    {
                        // The polygon is simplified first so its parts and segments are in a
                        // consistent form before they are walked.
                        polygon = GeometryEngine.Instance.SimplifyAsFeature(polygon, true) as Polygon;

                        System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();

                        try
                        {

                            foreach (Segment segment in polygon.Parts.SelectMany(part => part))
                            {
                                EllipticArcSegment arcSegment = segment as EllipticArcSegment;

                                if (arcSegment != null)
                                {
                                    // The sweep is 2π minus (start − end) in radians and is
                                    // converted to degrees with the start angle. The arc is fitted
                                    // to a rectangle at the origin sized by the graphic's extent,
                                    // truncated to whole units.
                                    float sweepAngle = (float)(Math.PI * 2 - (arcSegment.StartAngle - arcSegment.EndAngle));
                                    float toDegrees = 180.0F / (float)Math.PI;

                                    graphicsPath.AddArc(new System.Drawing.Rectangle(0, 0, (int)extent.Width, (int)extent.Height), (float)(arcSegment.StartAngle * toDegrees), sweepAngle * toDegrees);

                                    continue;
                                }

                                LineSegment lineSegment = segment as LineSegment;

                                if (lineSegment != null)
                                {
                                    // Segments are added in raw symbol coordinates; the matrix
                                    // below moves them into pixel space afterwards.
                                    graphicsPath.AddLine((float)lineSegment.StartPoint.X, (float)lineSegment.StartPoint.Y, (float)lineSegment.EndPoint.X, (float)lineSegment.EndPoint.Y);
                                    continue;
                                }

                                CubicBezierSegment bezierSegment = segment as CubicBezierSegment;

                                if (bezierSegment != null)
                                {
                                    System.Drawing.Drawing2D.GraphicsPath gp = graphicsPath;
                                    float x1 = (float)bezierSegment.StartPoint.X;
                                    float y1 = (float)bezierSegment.StartPoint.Y;
                                    float x2 = (float)bezierSegment.ControlPoint1.X;
                                    float y2 = (float)bezierSegment.ControlPoint1.Y;
                                    float x3 = (float)bezierSegment.ControlPoint2.X;
                                    float y3 = (float)bezierSegment.ControlPoint2.Y;
                                    float x4 = (float)bezierSegment.EndPoint.X;
                                    float y4 = (float)bezierSegment.EndPoint.Y;
                                    
                                    gp.AddBezier(x1, y1, x2, y2, x3, y3, x4, y4);
                                }
                            }

                            
                            // With Append order, points are rotated first, then translated by the
                            // anchor, then scaled, so the anchor offset is scaled as well.
                            System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
                            ArcGIS.Core.Geometry.MapPoint anchorPoint = marker.AnchorPoint;
                            if (marker.Rotation != 0)
                            {
                                float x;
                                float y;

                                if (anchorPoint != null)
                                {
                                    // Relative anchor units are fractions of the size, so they are
                                    // multiplied by it; absolute units are used as they are.
                                    x = (float)(marker.AnchorPointUnits == SymbolUnits.Absolute ? anchorPoint.X : anchorPoint.X * size);
                                    y = (float)(marker.AnchorPointUnits == SymbolUnits.Absolute ? anchorPoint.Y : anchorPoint.Y * size);
                                }
                                else
                                {
                                    // With no anchor, the rotation pivot is the center of the
                                    // graphic's extent.
                                    x = (float)(extent.XMin + width / 2);
                                    y = (float)(extent.YMin + height / 2);
                                }

                                // Clockwise rotation is turned into its counterclockwise
                                // equivalent, so 30 clockwise becomes 330.
                                matrix.RotateAt((float)(marker.RotateClockwise ? 360 - marker.Rotation : marker.Rotation), new System.Drawing.PointF(x, y), System.Drawing.Drawing2D.MatrixOrder.Append);
                            }

                            if (anchorPoint != null)
                            {
                                float theX = (float)(marker.AnchorPointUnits == SymbolUnits.Absolute ? anchorPoint.X : anchorPoint.X * size);
                                float theY = (float)(marker.AnchorPointUnits == SymbolUnits.Absolute ? anchorPoint.Y : anchorPoint.Y * size);

                                matrix.Translate(theX, theY, System.Drawing.Drawing2D.MatrixOrder.Append);
                            }

                            matrix.Scale(drawingScale, drawingScale, System.Drawing.Drawing2D.MatrixOrder.Append);
                            
                            graphicsPath.Transform(matrix);

                            // The fill is drawn before the stroke so the outline stays visible on
                            // top of it.
                            if (brush != null)
                            {
                                graphics.FillPath(brush, graphicsPath);
                            }

                            if (pen != null)
                            {
                                graphics.DrawPath(pen, graphicsPath);
                            }
                        }
                        finally
                        {
                            // The path is disposed even if filling or stroking throws.
                            if (graphicsPath != null)
                                graphicsPath.Dispose();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws one glyph at the bitmap's top-left corner. Its font size is the marker size times
        /// 10, and its color comes from the marker's polygon symbol, which is expected to be RGB.
        /// </summary>
        public void DrawCharacterMarker(CIMCharacterMarker marker, System.Drawing.Graphics graphics, double size)
        {
            double fontSize = marker.Size * UnitMultiplier;

            // CharacterIndex is cast to a single UTF-16 char, so only indexes that fit one char
            // map directly.
            string text = char.ToString((char)marker.CharacterIndex);

            System.Drawing.Font font = new System.Drawing.Font(marker.FontFamilyName, (float)fontSize, System.Drawing.FontStyle.Regular);

            CIMRGBColor color = marker.Symbol.GetPolygonColor() as CIMRGBColor;
            System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb((int)(2.55 * color.Alpha), (int)color.R, (int)color.G, (int)color.B));

            graphics.DrawString(text, font, brush, 0f, 0f);
        }
        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Truncates, forces a minimum of 1, and bumps odd values up by one. For example, 2.7 gives
        /// 2, 3.9 gives 4 and 0.5 gives 2.
        /// </summary>
        private static int RoundUpToEven(double dim)
        {
            int i = (int)Math.Truncate(dim);

            if (i <= 0)
                i = 1;

            // Since i is at least 1 here, the remainder is 0 or 1 and never negative.
            Math.DivRem(i, 2, out int remainder);

            if (remainder == 1)
                i++;

            return i;
        }

        /// <summary>
        /// Creates a SizePixels-square bitmap only if none exists, so an earlier picture-marker
        /// bitmap is kept and drawn on. The Graphics is created once over whichever bitmap is
        /// current.
        /// </summary>
        internal static System.Drawing.Graphics GetOrCreateGraphics(ref RenderTarget target)
        {
            if (target.Bitmap == null)
                target.Bitmap = new System.Drawing.Bitmap(target.SizePixels, target.SizePixels);
            if (target.Graphics == null)
                target.Graphics = System.Drawing.Graphics.FromImage(target.Bitmap);

            return target.Graphics;
        }
        #endregion Private Methods
        #region Private Classes

        /// <summary>
        /// Carries the symbol size to Height ratio back to the caller and does not change after it
        /// is constructed.
        /// </summary>
        internal class Result
        {
            private readonly double scaleFactor;

            internal double ScaleFactor
            {
                get { return scaleFactor; }
            }

            internal Result(double scaleFactor)
            {
                this.scaleFactor = scaleFactor;
            }
        }

        /// <summary>
        /// A mutable struct, so copies would not see a bitmap or Graphics created on another copy.
        /// That is why it is passed by ref.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        internal struct RenderTarget
        {
            public System.Drawing.Bitmap Bitmap;
            public int SizePixels;
            public System.Drawing.Graphics Graphics;
        }
        #endregion Private Classes
    }
}
