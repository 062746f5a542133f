/*
 * Reads and rewrites the colors of ArcGIS CIM symbols, and measures the largest size among a
 * symbol's layers. CollectSymbolColors and ApplySymbolColor walk a multilayer symbol's layers with
 * the same selection rules. A text symbol is handled through its inner polygon symbol. A mesh
 * symbol turns strokes and fills off and material layers on. For a polygon symbol the outline flag
 * chooses between strokes and fills. Each matching layer goes to a per-type helper, and character
 * markers, vector markers and hatch fills recurse back into the entry methods with outline false.
 * Collecting appends to a caller-owned list without duplicates, while applying changes the symbol
 * in place.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SymbolColorHelper
    {
        /// <summary>
        /// Returns the largest layer size of a symbol. A text symbol yields its Height. A symbol
        /// that is not multilayer, or has null SymbolLayers, yields 0. Point symbols count only
        /// marker layers. Line and polygon symbols count stroke widths, stroke-placed markers and
        /// fill size sources. Any other multilayer symbol skips every layer and so also yields 0.
        /// </summary>
        internal static double GetMaxSymbolSize(ArcGIS.Core.CIM.CIMSymbol symbol)
        {
            if (symbol is ArcGIS.Core.CIM.CIMTextSymbol textSymbol)
            {
                return textSymbol.Height;
            }
            var multiLayerSymbol = symbol as ArcGIS.Core.CIM.CIMMultiLayerSymbol;
            if (multiLayerSymbol == null || multiLayerSymbol.SymbolLayers == null)
            {
                return 0.0;
            }
            var lineSymbol = symbol as ArcGIS.Core.CIM.CIMLineSymbol;
            var polygonSymbol = symbol as ArcGIS.Core.CIM.CIMPolygonSymbol;
            double maxSize = 0.0;
            ArcGIS.Core.CIM.CIMSymbolLayer[] layers = multiLayerSymbol.SymbolLayers;
            for (int index = 0; index < layers.Length; index++)
            {
                ArcGIS.Core.CIM.CIMSymbolLayer layer = layers[index];
                var marker = layer as ArcGIS.Core.CIM.CIMMarker;
                // The point test depends only on the symbol, not the layer, so for point symbols
                // every non-marker layer is skipped.
                if (symbol is ArcGIS.Core.CIM.CIMPointSymbol)
                {
                    if (marker == null)
                    {
                        continue;
                    }
                    double markerSize = marker.Size;
                    if (marker is ArcGIS.Core.CIM.CIMglTFMarker3D gltfMarker)
                    {
                        // DominantSizeAxis X uses Width and Y uses Depth, and any other value
                        // keeps marker.Size. For example, a glTF marker with Size 10, Width 24 and
                        // axis X contributes 24.
                        switch (gltfMarker.DominantSizeAxis3D)
                        {
                            case ArcGIS.Core.CIM.DominantSizeAxis.X:
                                markerSize = gltfMarker.Width;
                                break;
                            case ArcGIS.Core.CIM.DominantSizeAxis.Y:
                                markerSize = gltfMarker.Depth;
                                break;
                        }
                    }
                    if (markerSize > maxSize)
                    {
                        maxSize = markerSize;
                    }
                    continue;
                }
                if (polygonSymbol == null && lineSymbol == null)
                {
                    continue;
                }
                // Strokes compete by width. For example, strokes of width 1.5 and 4 give a result
                // of 4 unless another layer is larger.
                if (layer is ArcGIS.Core.CIM.CIMStroke stroke)
                {
                    if (stroke.Width > maxSize)
                    {
                        maxSize = stroke.Width;
                    }
                    continue;
                }
                // Only markers placed along the stroke count, at their Size. Other markers fall
                // through to the fill test and are skipped there.
                if (marker != null && marker.MarkerPlacement is ArcGIS.Core.CIM.CIMMarkerStrokePlacement)
                {
                    double placedSize = marker.Size;
                    if (placedSize > maxSize)
                    {
                        maxSize = placedSize;
                    }
                    continue;
                }
                if (!(layer is ArcGIS.Core.CIM.CIMFill fill))
                {
                    continue;
                }
                // A fill contributes only when a size source is found for it. A null source leaves
                // maxSize unchanged.
                var sizeSource = InstanceHolder4596.GetSizeSource(fill);
                if (sizeSource == null)
                {
                    continue;
                }
                double fillSize = InstanceHolder4606.GetSourceSize(sizeSource);
                if (fillSize > maxSize)
                {
                    maxSize = fillSize;
                }
            }
            return maxSize;
        }

        /// <summary>
        /// Appends the colors of the selected, unlocked layers to colors. Returns true when at
        /// least one layer matched the selection, even if every matching layer was color-locked and
        /// nothing was added. Returns false when there is nothing to walk.
        /// </summary>
        internal static bool CollectSymbolColors(ArcGIS.Core.CIM.CIMSymbol symbol, bool outline, List<ArcGIS.Core.CIM.CIMColor> colors)
        {
            var multiLayerSymbol = symbol as ArcGIS.Core.CIM.CIMMultiLayerSymbol;
            var polygonSymbol = symbol as ArcGIS.Core.CIM.CIMPolygonSymbol;
            // For a text symbol, its polygon Symbol replaces both views. If that Symbol is null,
            // the method returns false.
            if (symbol is ArcGIS.Core.CIM.CIMTextSymbol textSymbol)
            {
                polygonSymbol = textSymbol.Symbol;
                multiLayerSymbol = polygonSymbol;
            }
            if (multiLayerSymbol == null || multiLayerSymbol.SymbolLayers == null)
            {
                return false;
            }
            bool isMesh = symbol is ArcGIS.Core.CIM.CIMMeshSymbol;
            bool includeStrokes = !isMesh;
            bool includeFills = !isMesh;
            // With a polygon symbol, outline true keeps only strokes and outline false keeps only
            // fills. Line, point and other non-mesh symbols keep both.
            if (polygonSymbol != null)
            {
                if (outline)
                {
                    includeFills = false;
                }
                else
                {
                    includeStrokes = false;
                }
            }
            bool found = false;
            ArcGIS.Core.CIM.CIMSymbolLayer[] layers = multiLayerSymbol.SymbolLayers;
            for (int index = 0; index < layers.Length; index++)
            {
                ArcGIS.Core.CIM.CIMSymbolLayer layer = layers[index];
                if (layer == null)
                {
                    continue;
                }
                // Procedural layers count as found but contribute no color. They are tested before
                // the marker branch.
                if (layer is ArcGIS.Core.CIM.CIMProceduralSymbolLayer)
                {
                    found = true;
                    continue;
                }
                // A marker rejected by IsMarkerIncluded does not stop here and falls through to
                // the remaining type tests.
                if (layer is ArcGIS.Core.CIM.CIMMarker marker && IsMarkerIncluded(marker, includeFills, includeStrokes))
                {
                    found = true;
                    // Locked layers still set found, so the caller sees the symbol as having
                    // matching layers even when no color was gathered.
                    if (!layer.ColorLocked)
                    {
                        CollectMarkerColors(marker, colors);
                    }
                    continue;
                }
                if (layer is ArcGIS.Core.CIM.CIMStroke stroke && includeStrokes)
                {
                    found = true;
                    if (!layer.ColorLocked)
                    {
                        CollectStrokeColors(stroke, colors);
                    }
                    continue;
                }
                if (layer is ArcGIS.Core.CIM.CIMFill fill && includeFills)
                {
                    found = true;
                    if (!layer.ColorLocked)
                    {
                        CollectFillColors(fill, colors);
                    }
                    continue;
                }
                if (layer is ArcGIS.Core.CIM.CIMMaterialSymbolLayer material && isMesh)
                {
                    found = true;
                    if (!layer.ColorLocked)
                    {
                        CollectMaterialColor(material, colors);
                    }
                }
            }
            return found;
        }

        private static void CollectMaterialColor(ArcGIS.Core.CIM.CIMMaterialSymbolLayer material, List<ArcGIS.Core.CIM.CIMColor> colors)
        {
            if (material != null)
            {
                AddColor(material.Color, colors);
            }
        }

        /// <summary>
        /// Picture fills differ from picture strokes and markers: a null tint is replaced with
        /// opaque white (Alpha 100) rather than transparent white.
        /// </summary>
        private static void CollectFillColors(ArcGIS.Core.CIM.CIMFill fill, List<ArcGIS.Core.CIM.CIMColor> colors)
        {
            if (fill == null)
            {
                return;
            }
            if (fill is ArcGIS.Core.CIM.CIMSolidFill solidFill)
            {
                AddColor(solidFill.Color, colors);
            }
            else if (fill is ArcGIS.Core.CIM.CIMHatchFill hatchFill)
            {
                // The hatch's line symbol is walked with outline false. Because a line symbol is
                // not a polygon symbol, its strokes and fills are both included. The nested found
                // result is ignored.
                CollectSymbolColors(hatchFill.LineSymbol, false, colors);
            }
            else if (fill is ArcGIS.Core.CIM.CIMPictureFill pictureFill)
            {
                if (IsOneBitPicture(pictureFill.URL))
                {
                    CollectSubstitutionColors(pictureFill.ColorSubstitutions, colors);
                }
                else
                {
                    AddColor(pictureFill.TintColor, colors, CreateDefaultTintColor());
                }
            }
            else if (fill is ArcGIS.Core.CIM.CIMWaterFill waterFill)
            {
                AddColor(waterFill.Color, colors);
            }
        }

        /// <summary>
        /// Used only as the fallback when a non-one-bit picture fill has no TintColor. A new
        /// instance is built on each call.
        /// </summary>
        private static ArcGIS.Core.CIM.CIMColor CreateDefaultTintColor()
        {
            return new ArcGIS.Core.CIM.CIMRGBColor
            {
                R = 255f,
                G = 255f,
                B = 255f,
                Alpha = 100f
            };
        }

        /// <summary>
        /// Stroke types other than solid and picture add nothing.
        /// </summary>
        private static void CollectStrokeColors(ArcGIS.Core.CIM.CIMStroke stroke, List<ArcGIS.Core.CIM.CIMColor> colors)
        {
            switch (stroke)
            {
                case ArcGIS.Core.CIM.CIMSolidStroke solidStroke:
                    AddColor(solidStroke.Color, colors);
                    break;
                case ArcGIS.Core.CIM.CIMPictureStroke pictureStroke:
                    if (IsOneBitPicture(pictureStroke.URL))
                    {
                        CollectSubstitutionColors(pictureStroke.ColorSubstitutions, colors);
                    }
                    else
                    {
                        AddColor(pictureStroke.TintColor, colors);
                    }
                    break;
            }
        }

        /// <summary>
        /// A character marker recurses into its symbol. A glTF marker adds a color only when
        /// TintColor is set. Other marker types add nothing.
        /// </summary>
        private static void CollectMarkerColors(ArcGIS.Core.CIM.CIMMarker marker, List<ArcGIS.Core.CIM.CIMColor> colors)
        {
            switch (marker)
            {
                case ArcGIS.Core.CIM.CIMCharacterMarker characterMarker:
                    CollectSymbolColors(characterMarker.Symbol, false, colors);
                    break;
                case ArcGIS.Core.CIM.CIMPictureMarker pictureMarker:
                    if (IsOneBitPicture(pictureMarker.URL))
                    {
                        CollectSubstitutionColors(pictureMarker.ColorSubstitutions, colors);
                    }
                    else
                    {
                        AddColor(pictureMarker.TintColor, colors);
                    }
                    break;
                case ArcGIS.Core.CIM.CIMglTFMarker3D gltfMarker:
                    if (gltfMarker.TintColor != null)
                    {
                        AddColor(gltfMarker.TintColor, colors);
                    }
                    break;
                case ArcGIS.Core.CIM.CIMVectorMarker vectorMarker:
                    CollectVectorMarkerColors(vectorMarker, colors);
                    break;
            }
        }

        /// <summary>
        /// A null color becomes defaultColor, or a new transparent white (Alpha 0) when no default
        /// is given. The list is scanned linearly with AreSameColor, so adding an equal color twice
        /// leaves one entry. The first instance added is the one kept.
        /// </summary>
        private static void AddColor(ArcGIS.Core.CIM.CIMColor color, List<ArcGIS.Core.CIM.CIMColor> colors, ArcGIS.Core.CIM.CIMColor defaultColor = null)
        {
            if (color == null)
            {
                ArcGIS.Core.CIM.CIMColor replacement = defaultColor;
                if (replacement == null)
                {
                    replacement = new ArcGIS.Core.CIM.CIMRGBColor
                    {
                        R = 255f,
                        G = 255f,
                        B = 255f,
                        Alpha = 0f,
                        ColorSpace = null
                    };
                }
                color = replacement;
            }
            foreach (ArcGIS.Core.CIM.CIMColor existing in colors)
            {
                if (InstanceHolder0209.AreSameColor(color, existing))
                {
                    return;
                }
            }
            colors.Add(color);
        }

        /// <summary>
        /// Only the first substitution's NewColor is read and the rest are ignored. A null NewColor
        /// ends up as transparent white through AddColor.
        /// </summary>
        private static void CollectSubstitutionColors(ArcGIS.Core.CIM.CIMColorSubstitution[] substitutions, List<ArcGIS.Core.CIM.CIMColor> colors)
        {
            if (substitutions != null && substitutions.Length != 0)
            {
                AddColor(substitutions[0].NewColor, colors);
            }
        }

        /// <summary>
        /// Writes color into every unlocked layer chosen by the same rules as CollectSymbolColors.
        /// The same color object is assigned to each layer it touches. Unlike collecting, this path
        /// has no procedural-layer case, and for mesh symbols it also recolors solid mesh edges.
        /// </summary>
        internal static void ApplySymbolColor(ArcGIS.Core.CIM.CIMSymbol symbol, bool outline, ArcGIS.Core.CIM.CIMColor color)
        {
            var multiLayerSymbol = symbol as ArcGIS.Core.CIM.CIMMultiLayerSymbol;
            var polygonSymbol = symbol as ArcGIS.Core.CIM.CIMPolygonSymbol;
            if (symbol is ArcGIS.Core.CIM.CIMTextSymbol textSymbol)
            {
                polygonSymbol = textSymbol.Symbol;
                multiLayerSymbol = polygonSymbol;
            }
            if (multiLayerSymbol == null || multiLayerSymbol.SymbolLayers == null)
            {
                return;
            }
            bool isMesh = symbol is ArcGIS.Core.CIM.CIMMeshSymbol;
            bool includeStrokes = !isMesh;
            bool includeFills = !isMesh;
            if (polygonSymbol != null)
            {
                if (outline)
                {
                    includeFills = false;
                }
                else
                {
                    includeStrokes = false;
                }
            }
            bool found = false;
            ArcGIS.Core.CIM.CIMSymbolLayer[] layers = multiLayerSymbol.SymbolLayers;
            for (int index = 0; index < layers.Length; index++)
            {
                ArcGIS.Core.CIM.CIMSymbolLayer layer = layers[index];
                if (layer == null)
                {
                    continue;
                }
                // The marker test comes first. A marker rejected by IsMarkerIncluded falls through
                // to the stroke, fill, material and mesh-edge tests.
                if (layer is ArcGIS.Core.CIM.CIMMarker marker && IsMarkerIncluded(marker, includeFills, includeStrokes))
                {
                    found = true;
                    if (!layer.ColorLocked)
                    {
                        ApplyMarkerColor(marker, color);
                    }
                    continue;
                }
                if (layer is ArcGIS.Core.CIM.CIMStroke stroke && includeStrokes)
                {
                    found = true;
                    if (!layer.ColorLocked)
                    {
                        ApplyStrokeColor(stroke, color);
                    }
                }
                else if (layer is ArcGIS.Core.CIM.CIMFill fill && includeFills)
                {
                    found = true;
                    if (!layer.ColorLocked)
                    {
                        ApplyFillColor(fill, color);
                    }
                }
                else if (layer is ArcGIS.Core.CIM.CIMMaterialSymbolLayer material && isMesh)
                {
                    found = true;
                    if (!layer.ColorLocked)
                    {
                        ApplyMaterialColor(material, color);
                    }
                }
                else if (layer is ArcGIS.Core.CIM.CIMSolidMeshEdge meshEdge && isMesh)
                {
                    found = true;
                    if (!layer.ColorLocked)
                    {
                        ApplyMeshEdgeColor(meshEdge, color);
                    }
                }
            }
            // For a polygon symbol, including a text symbol's inner one, exactly one of
            // includeFills and includeStrokes is true. If no layer matched, a single layer is
            // added for that mode. Locked matching layers count as found, so nothing is added in
            // that case.
            if (found || polygonSymbol == null)
            {
                return;
            }
            if (includeFills)
            {
                List<ArcGIS.Core.CIM.CIMSymbolLayer> withFill = multiLayerSymbol.SymbolLayers.ToList();
                // Fill mode appends a new solid fill at the end of the layer array.
                withFill.Add(CreateSolidFill(color));
                multiLayerSymbol.SymbolLayers = withFill.ToArray();
            }
            if (includeStrokes)
            {
                List<ArcGIS.Core.CIM.CIMSymbolLayer> withStroke = multiLayerSymbol.SymbolLayers.ToList();
                // Outline mode inserts a solid stroke at index 0. It is given width 0.0, which
                // overrides the helper's default of 1.0.
                withStroke.Insert(0, CreateSolidStroke(color, 0.0));
                multiLayerSymbol.SymbolLayers = withStroke.ToArray();
            }
        }

        /// <summary>
        /// Stroke types other than solid and picture keep their color.
        /// </summary>
        private static void ApplyStrokeColor(ArcGIS.Core.CIM.CIMStroke stroke, ArcGIS.Core.CIM.CIMColor color)
        {
            switch (stroke)
            {
                case ArcGIS.Core.CIM.CIMSolidStroke solidStroke:
                    {
                        solidStroke.Color = color;
                        break;
                    }
                case ArcGIS.Core.CIM.CIMPictureStroke pictureStroke:
                    {
                        if (IsOneBitPicture(pictureStroke.URL))
                        {
                            ApplySubstitutionColor(pictureStroke.ColorSubstitutions, color);
                        }
                        else
                        {
                            pictureStroke.TintColor = color;
                        }
                        break;
                    }
            }
        }

        private static void ApplyFillColor(ArcGIS.Core.CIM.CIMFill fill, ArcGIS.Core.CIM.CIMColor color)
        {
            if (fill == null)
            {
                return;
            }
            if (fill is ArcGIS.Core.CIM.CIMSolidFill solidFill)
            {
                solidFill.Color = color;
            }
            else if (fill is ArcGIS.Core.CIM.CIMHatchFill hatchFill)
            {
                // Recolors the hatch lines through the full symbol walk. Outline false has no
                // effect because a line symbol is not a polygon symbol.
                ApplySymbolColor(hatchFill.LineSymbol, false, color);
            }
            else if (fill is ArcGIS.Core.CIM.CIMPictureFill pictureFill)
            {
                if (IsOneBitPicture(pictureFill.URL))
                {
                    ApplySubstitutionColor(pictureFill.ColorSubstitutions, color);
                }
                else
                {
                    pictureFill.TintColor = color;
                }
            }
            else if (fill is ArcGIS.Core.CIM.CIMWaterFill waterFill)
            {
                waterFill.Color = color;
            }
        }

        private static void ApplyMaterialColor(ArcGIS.Core.CIM.CIMMaterialSymbolLayer material, ArcGIS.Core.CIM.CIMColor color)
        {
            if (material != null)
            {
                material.Color = color;
            }
        }

        private static void ApplyMeshEdgeColor(ArcGIS.Core.CIM.CIMSolidMeshEdge meshEdge, ArcGIS.Core.CIM.CIMColor color)
        {
            if (meshEdge != null)
            {
                meshEdge.Color = color;
            }
        }

        /// <summary>
        /// Builds a solid stroke with round caps and joins and a miter limit of 4. Its
        /// PrimitiveName joins a decoded prefix with a new GUID, so each call yields a distinct
        /// name.
        /// </summary>
        private static ArcGIS.Core.CIM.CIMStroke CreateSolidStroke(ArcGIS.Core.CIM.CIMColor color, double width = 1.0)
        {
            return new ArcGIS.Core.CIM.CIMSolidStroke
            {
                Color = color,
                PrimitiveName = string.Concat(StringResourceDecoder.Decrypt("", 61450), Guid.NewGuid().ToString()),
                CapStyle = ArcGIS.Core.CIM.LineCapStyle.Round,
                JoinStyle = ArcGIS.Core.CIM.LineJoinStyle.Round,
                CloseCaps3D = false,
                LineStyle3D = ArcGIS.Core.CIM.Simple3DLineStyle.Strip,
                MiterLimit = 4.0,
                Width = width,
                Overprint = false,
                Enable = true,
            };
        }

        /// <summary>
        /// Builds an enabled solid fill whose PrimitiveName is a decoded prefix plus a new GUID, so
        /// every created fill gets its own name.
        /// </summary>
        internal static ArcGIS.Core.CIM.CIMFill CreateSolidFill(ArcGIS.Core.CIM.CIMColor color)
        {
            return new ArcGIS.Core.CIM.CIMSolidFill
            {
                Color = color,
                Overprint = false,
                Enable = true,
                PrimitiveName = string.Concat(StringResourceDecoder.Decrypt("", 57848), Guid.NewGuid().ToString()),
            };
        }

        /// <summary>
        /// Rejects a marker only when its placement belongs to a disabled group. Fill-placed
        /// markers need includeFills and stroke-placed markers need includeStrokes. Markers with
        /// any other placement, or none, pass even when both flags are false, as they are for mesh
        /// symbols.
        /// </summary>
        private static bool IsMarkerIncluded(ArcGIS.Core.CIM.CIMMarker marker, bool includeFills, bool includeStrokes)
        {
            if (marker == null)
            {
                return false;
            }
            if (!includeFills && marker.MarkerPlacement is ArcGIS.Core.CIM.CIMMarkerFillPlacement)
            {
                return false;
            }
            if (!includeStrokes && marker.MarkerPlacement is ArcGIS.Core.CIM.CIMMarkerStrokePlacement)
            {
                return false;
            }
            return true;
        }

        private static void ApplyMarkerColor(ArcGIS.Core.CIM.CIMMarker marker, ArcGIS.Core.CIM.CIMColor color)
        {
            switch (marker)
            {
                case ArcGIS.Core.CIM.CIMCharacterMarker characterMarker:
                    {
                        ApplySymbolColor(characterMarker.Symbol, false, color);
                        break;
                    }
                case ArcGIS.Core.CIM.CIMPictureMarker pictureMarker:
                    {
                        if (IsOneBitPicture(pictureMarker.URL))
                        {
                            ApplySubstitutionColor(pictureMarker.ColorSubstitutions, color);
                        }
                        else
                        {
                            pictureMarker.TintColor = color;
                        }
                        break;
                    }
                case ArcGIS.Core.CIM.CIMglTFMarker3D gltfMarker:
                    {
                        // Only a glTF marker that already has a tint is recolored. An untinted
                        // model is left as it is.
                        if (gltfMarker.TintColor != null)
                        {
                            gltfMarker.TintColor = color;
                        }
                        break;
                    }
                case ArcGIS.Core.CIM.CIMVectorMarker vectorMarker:
                    {
                        ApplyVectorMarkerColor(vectorMarker, color);
                        break;
                    }
            }
        }

        /// <summary>
        /// Finds a decoded marker string in the URL and base64-decodes the text starting eight
        /// characters after where that marker begins. It then loads the bytes as a bitmap and
        /// reports whether its pixel format is 1bpp indexed. A null URL, a missing marker, or any
        /// exception while decoding or loading yields false.
        /// </summary>
        private static bool IsOneBitPicture(string url)
        {
            bool result;
            try
            {
                if (url == null)
                {
                    result = false;
                }
                else
                {
                    int index = url.IndexOf(StringResourceDecoder.Decrypt("", 60933));
                    if (index == -1)
                    {
                        result = false;
                    }
                    else
                    {
                        string input = url;
                        int start = index + 8;
                        using MemoryStream stream = new MemoryStream(Convert.FromBase64String(input.Substring(start, input.Length - start)));
                        using System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(stream);
                        result = bitmap.PixelFormat == PixelFormat.Format1bppIndexed;
                    }
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Only the first substitution receives the new color, matching the single color that
        /// CollectSubstitutionColors reads from it.
        /// </summary>
        private static void ApplySubstitutionColor(ArcGIS.Core.CIM.CIMColorSubstitution[] substitutions, ArcGIS.Core.CIM.CIMColor color)
        {
            if (substitutions != null && substitutions.Length != 0)
            {
                substitutions[0].NewColor = color;
            }
        }

        /// <summary>
        /// Each marker graphic's symbol is collected with outline false, so a polygon graphic
        /// contributes only its fills. A null marker or a null graphics array adds nothing.
        /// </summary>
        private static void CollectVectorMarkerColors(ArcGIS.Core.CIM.CIMVectorMarker marker, List<ArcGIS.Core.CIM.CIMColor> colors)
        {
            ArcGIS.Core.CIM.CIMMarkerGraphic[] graphics = marker?.MarkerGraphics;
            if (graphics == null)
            {
                return;
            }
            for (int i = 0; i < graphics.Length; i++)
            {
                CollectSymbolColors(graphics[i].Symbol, false, colors);
            }
        }

        /// <summary>
        /// Mirrors CollectVectorMarkerColors: each graphic's symbol is recolored with outline
        /// false, so polygon graphics get fill colors while their strokes keep their colors.
        /// </summary>
        private static void ApplyVectorMarkerColor(ArcGIS.Core.CIM.CIMVectorMarker marker, ArcGIS.Core.CIM.CIMColor color)
        {
            ArcGIS.Core.CIM.CIMMarkerGraphic[] graphics = marker?.MarkerGraphics;
            if (graphics == null)
            {
                return;
            }
            for (int i = 0; i < graphics.Length; i++)
            {
                ApplySymbolColor(graphics[i].Symbol, false, color);
            }
        }
    }
}
