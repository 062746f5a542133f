/*
 * Rasterizes a multi-layer symbol into a square bitmap, saves it as a GIF, and returns a size
 * derived from the symbol size. MeasureSymbol walks the enabled layers in order. Vector and
 * character markers draw onto a canvas that is created lazily and shared across layers. A picture
 * marker's base64 image is decoded and scaled to fill the bitmap, but only while no bitmap exists
 * yet. DrawVectorMarker recurses into nested point symbols and draws polygon graphics as GDI+
 * paths, applying rotation, anchor offset and scale.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal sealed class SymbolRenderer { 
    /// <summary>
    /// The returned size is the rounded symbol size divided by 32, e.g. a symbol size of 16 gives
    /// 0.5.
    /// </summary>
    private const float SizeDivisor = 32f;
    /// <summary>
    /// The bitmap side is the symbol size times 10, e.g. 12.4 gives 124 pixels.
    /// </summary>
    private const float WidthScale = 10f;
    internal class SymbolSize {
        private readonly double size;
        internal double Size => size;
        internal SymbolSize(double size) {
            this.size = size;
        }
    }

    internal SymbolSize MeasureSymbol(CIMSymbol cimSymbol, string outFilePath) {
        if (!(cimSymbol is CIMMultiLayerSymbol cimMultiLayerSymbol))
            throw new ArgumentException("symbol must be CIMMultiLayerSymbol");
        FileWriter.oep(outFilePath, nameof(outFilePath));

        var renderContext = new RenderContext();
        CIMSymbolLayer[] symbolLayers = cimMultiLayerSymbol.SymbolLayers;
        renderContext.Image = null;
        renderContext.Canvas = null;
        // Convert.ToInt32 rounds to the nearest integer, taking the even one on a tie, so 10.5
        // becomes 10 and the returned size becomes 10 / 32 = 0.3125.
        int sizeInPixels = Convert.ToInt32(cimMultiLayerSymbol.GetSymbolSize());
        double dimension = cimMultiLayerSymbol.GetSymbolSize() * WidthScale;
        renderContext.Dimension = Convert.ToInt32(dimension);
        double size = sizeInPixels / SizeDivisor;

        for (int i = 0; i < symbolLayers.Length; i++) {
            CIMSymbolLayer symbolLayer = symbolLayers[i];
            if (!symbolLayer.Enable)
                continue;

            if (symbolLayer is CIMVectorMarker vectorMarker) {
                DrawVectorMarker(vectorMarker, EnsureCanvas(ref renderContext), cimMultiLayerSymbol.GetSymbolSize());
            } else if (symbolLayer is CIMPictureMarker pictureMarker) {
                // The URL is matched with a decoded pattern, and the text of the named group is
                // read as base64 image bytes.
                Match match = Regex.Match(pictureMarker.URL, StringDecoder.Decode("", 60980), RegexOptions.Singleline);
                using (var stream = new MemoryStream(Convert.FromBase64String(match.Groups[StringDecoder.Decode("", 60442)].Value))) {
                    // Only the first layer to produce an image sets the bitmap. The source picture
                    // is resized to a Dimension × Dimension square.
                    if (renderContext.Image == null)
                        renderContext.Image = new Bitmap(Image.FromStream(stream), new System.Drawing.Size(renderContext.Dimension, renderContext.Dimension));
                }
            } else if (symbolLayer is CIMCharacterMarker characterMarker) {
                DrawCharacterMarker(characterMarker, EnsureCanvas(ref renderContext), cimMultiLayerSymbol.GetSymbolSize());
            }
        }

        if (renderContext.Image != null) {
            // Flipping vertically inverts the Y axis of everything drawn in raw geometry
            // coordinates, and picture images are flipped along with it.
            renderContext.Image.RotateFlip(RotateFlipType.RotateNoneFlipY);
            // A file is written only when some layer produced an image, but a SymbolSize is
            // returned either way.
            renderContext.Image.Save(outFilePath, ImageFormat.Gif);
        }
        Graphics graphics = renderContext.Canvas;
        graphics?.Dispose();
        Bitmap image = renderContext.Image;
        image?.Dispose();
        return new SymbolSize(size);
    }

    /// <summary>
    /// Passed by ref to EnsureCanvas so that the bitmap and canvas it creates are visible to the
    /// caller.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct RenderContext {
        public Bitmap Image;
        public int Dimension;
        public Graphics Canvas;
    }

    /// <summary>
    /// Creates the bitmap and its Graphics together, only when no image exists yet. Otherwise it
    /// returns the stored canvas unchanged.
    /// </summary>
    internal static Graphics EnsureCanvas(ref RenderContext context) {
        if (context.Image == null) {
            context.Image = new Bitmap(context.Dimension, context.Dimension);
            context.Canvas = Graphics.FromImage(context.Image);
        }
        return context.Canvas;
    }

    /// <summary>
    /// When scaleFactor is given, as in the recursive call below, it replaces the per-graphic scale
    /// computed from the extent.
    /// </summary>
    public void DrawVectorMarker(CIMVectorMarker vm, Graphics orientation_marker_Graphics, double realLength, float? scaleFactor = null) {
        double widthMM = vm.Size;
        // The pixel width uses the same ×10 scale as the bitmap, e.g. a marker size of 12 gives
        // 120.
        int half_Bitmap_Width_Pixels = Convert.ToInt32(widthMM * 10);

        foreach (var markerGraphic in vm.MarkerGraphics) {
            var env = markerGraphic.Geometry.Extent;
            var w = env.Width;
            var h = env.Height;

            var max = Math.Max(w, h);
            // Scale = pixels / largest extent side × (marker size / realLength). For example, 120
            // / 20 × (12 / 12) = 6.
            float size = scaleFactor.HasValue ? scaleFactor.Value : (float)(half_Bitmap_Width_Pixels / max * (widthMM / realLength));

            var symbol = markerGraphic.Symbol;
            if (symbol is CIMPointSymbol pointSymbol) {
                var symbolLayers = pointSymbol.SymbolLayers;
                // Gathers the extents of every graphic in the nested vector-marker layers so that
                // their union gives a shared frame. First() throws if no extent is found.
                var segment_envelopes = symbolLayers.SelectMany(layer =>
                    layer is CIMVectorMarker cimvectormarker ? cimvectormarker.MarkerGraphics : null)
                    .Select(graphic => graphic.Geometry.Extent)
                    .Where(envelope => envelope != null);
                var unioned_envelope = new EnvelopeBuilderEx(segment_envelopes.First()).ToGeometry();
                foreach (var segment_envelope in segment_envelopes) {
                    unioned_envelope = unioned_envelope.Union(segment_envelope);
                }
                var frame_max = Math.Max(unioned_envelope.Width, unioned_envelope.Height);

                // Layers are drawn from last to first, so the last layer ends up beneath the
                // others. Every layer is scaled by the frame's larger side, except the last, which
                // uses the width of its first graphic.
                for (int i = symbolLayers.Length - 1; i >= 0; --i) {
                    var subMarker = symbolLayers[i] as CIMVectorMarker;

                    size = (float)(half_Bitmap_Width_Pixels / frame_max * (widthMM / realLength));
                    if (i == symbolLayers.Length - 1) {
                        size = (float)(half_Bitmap_Width_Pixels / subMarker.MarkerGraphics[0].Geometry.Extent.Width * (widthMM / realLength));
                    }

                    // Passes the point symbol's size as realLength together with the precomputed
                    // scale, so the nested call skips its own scale computation.
                    DrawVectorMarker(subMarker, orientation_marker_Graphics, pointSymbol.GetSymbolSize(), size);
                }
            } else if (symbol is CIMLineSymbol) {
            } else if (symbol is CIMPolygonSymbol polygonSymbol) {
                // If several stroke or fill layers exist, the last one of each kind wins.
                Pen pen = null;
                SolidBrush brush = null;
                var symbolLayers = polygonSymbol.SymbolLayers;
                foreach (var symbolLayer in symbolLayers) {
                    if (symbolLayer is CIMSolidStroke stroke) {
                        var rgb = stroke.Color.ToRgbColor();
                        var alpha = rgb.Alpha;
                        var red = rgb.R;
                        var green = rgb.G;
                        var blue = rgb.B;

                        // Alpha is treated as a 0–100 percentage and scaled to 0–255: 100 gives
                        // 255, and 50 gives 127 after truncation.
                        pen = new Pen(Color.FromArgb((int)(2.55 * alpha), (int)red, (int)green, (int)blue), (float)stroke.Width);
                    } else if (symbolLayer is CIMSolidFill fill) {
                        var rgb = fill.Color.ToRgbColor();
                        var alpha = rgb.Alpha;
                        var red = rgb.R;
                        var green = rgb.G;
                        var blue = rgb.B;

                        brush = new SolidBrush(Color.FromArgb((int)(2.55 * alpha), (int)red, (int)green, (int)blue));
                    }
                }

                var geometry = markerGraphic.Geometry as Polygon;
                if (geometry != null) {
                    geometry = GeometryCloner.Clone<Polygon>(geometry, true);
                    using var gpath = new GraphicsPath();
                    foreach (Segment segment in GeometryPolygonizer.nqs(geometry)) {
                        if (segment is EllipticArcSegment ellipticArcSegment) {
                            // The sweep is 2π minus (start − end). For example, start π/2 and end
                            // 0 give 1.5π, i.e. a 270° sweep starting at 90°. The arc's rectangle
                            // is the graphic's width and height placed at the origin.
                            var startAngle = (float)(2 * Math.PI - (ellipticArcSegment.StartAngle - ellipticArcSegment.EndAngle));
                            var RadianToDgree = 180f / (float)Math.PI;

                            gpath.AddArc(new Rectangle(0, 0, (int)w, (int)h), (float)(ellipticArcSegment.StartAngle * RadianToDgree), startAngle * RadianToDgree);
                        } else if (segment is LineSegment lineSegment) {
                            gpath.AddLine((float)lineSegment.StartPoint.X, (float)lineSegment.StartPoint.Y, (float)lineSegment.EndPoint.X, (float)lineSegment.EndPoint.Y);
                        } else if (segment is CubicBezierSegment bezierSegment) {
                            gpath.AddBezier((float)bezierSegment.StartPoint.X, (float)bezierSegment.StartPoint.Y, (float)bezierSegment.ControlPoint1.X, (float)bezierSegment.ControlPoint1.Y, (float)bezierSegment.ControlPoint2.X, (float)bezierSegment.ControlPoint2.Y, (float)bezierSegment.EndPoint.X, (float)bezierSegment.EndPoint.Y);
                        }
                    }

                    // All three transforms are appended in the order rotate, translate, scale, so
                    // the final scale also multiplies the anchor offset.
                    var matrix = new Matrix();
                    var rotationPoint = vm.AnchorPoint;
                    if (vm.Rotation != 0) {
                        float x, y;
                        if (rotationPoint != null) {
                            // Relative anchor units are multiplied by realLength, and absolute
                            // units are used as they are.
                            x = (float)(vm.AnchorPointUnits == SymbolUnits.Absolute
                                ? rotationPoint.X
                                : rotationPoint.X * realLength);
                            y = (float)(vm.AnchorPointUnits == SymbolUnits.Absolute
                                ? rotationPoint.Y
                                : rotationPoint.Y * realLength);
                        } else {
                            // Without an anchor, the graphic rotates about the center of its
                            // extent.
                            x = (float)(markerGraphic.Geometry.Extent.XMin + w / 2);
                            y = (float)(markerGraphic.Geometry.Extent.YMin + h / 2);
                        }
                        // A clockwise angle becomes 360 minus the angle, e.g. 30 becomes 330.
                        matrix.RotateAt((float)(vm.RotateClockwise ? 360 - vm.Rotation : vm.Rotation), new PointF(x, y), MatrixOrder.Append);
                    }

                    if (rotationPoint != null) {
                        float x = (float)(vm.AnchorPointUnits == SymbolUnits.Absolute
                            ? rotationPoint.X
                            : rotationPoint.X * realLength);
                        float y = (float)(vm.AnchorPointUnits == SymbolUnits.Absolute
                            ? rotationPoint.Y
                            : rotationPoint.Y * realLength);

                        matrix.Translate(x, y, MatrixOrder.Append);
                    }
                    matrix.Scale(size, size, MatrixOrder.Append);
                    gpath.Transform(matrix);

                    // The fill is drawn before the stroke so that the outline stays on top.
                    if (brush != null) {
                        orientation_marker_Graphics.FillPath(brush, gpath);
                    }
                    if (pen != null) {
                        orientation_marker_Graphics.DrawPath(pen, gpath);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The font size is the marker size × 10, the same scale as the bitmap. The glyph is
    /// CharacterIndex cast to a char and drawn at the top-left corner, with alpha scaled from a
    /// percentage as for polygons.
    /// </summary>
    public void DrawCharacterMarker(CIMCharacterMarker cm, Graphics orientation_marker_Graphics, double realLength) {
        var size = cm.Size * 10d;

        var fontName = cm.FontFamilyName;
        var font = new Font(fontName, (float)size, FontStyle.Regular);
        var unicodeToBe = ((char)cm.CharacterIndex).ToString();
        var color = cm.Symbol.GetColor().ToRgbColor();
        var brush = new SolidBrush(Color.FromArgb((int)(2.55 * color.Alpha), (int)color.R,
            (int)color.G, (int)color.B));
        orientation_marker_Graphics.DrawString(unicodeToBe, font, brush, 0, 0);
    }
}
