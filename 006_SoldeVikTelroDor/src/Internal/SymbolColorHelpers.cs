/*
 * Walks the layers of CIM symbols to read their colors, to recolor them, and to find the largest
 * marker or stroke extent. TryCollectSymbolColors and ApplyColorToSymbol use the same
 * layer-selection rules: a polygon symbol is treated as outline-only or fill-only, a mesh symbol
 * as material-only, and IsMarkerIncluded filters markers by placement. Each then dispatches every
 * eligible layer to a per-kind helper. Character, vector-marker and hatch layers carry nested
 * symbols, which go back through the same entry point with outline set to false. Picture layers
 * whose embedded image is 1-bit indexed are handled through their first color substitution rather
 * than their tint.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Holds no fields, so the collect, apply and extent passes share no state between calls and can
/// recurse freely.
/// </summary>
internal static class SymbolColorHelpers
{
    /// <summary>
    /// Returns a size maximum that starts at 0.0, so the result is never negative; any symbol that
    /// is neither a text symbol nor a multi-layer symbol with a non-null btf.qhk layer array yields
    /// 0.0.
    /// </summary>
    internal static double GetLargestMarkerExtent(ArcGIS.Core.CIM.CIMSymbol symbol) {
        switch (symbol)
        {
            case ArcGIS.Core.CIM.CIMTextSymbol cimtextSymbol:
                return SharedInstanceHolder456.uob(cimtextSymbol);
            // Null layers fall through every type test below and are skipped; symbols that are not
            // point, line or polygon skip every layer and return 0.0.
            case ArcGIS.Core.CIM.CIMMultiLayerSymbol cimmultiLayerSymbol when btf.qhk(cimmultiLayerSymbol) !=
                null:
                {
                    ArcGIS.Core.CIM.CIMPolygonSymbol polygonSymbol = symbol as ArcGIS.Core.CIM.CIMPolygonSymbol;
                    ArcGIS.Core.CIM.CIMLineSymbol lineSymbol = symbol as ArcGIS.Core.CIM.CIMLineSymbol;
                    double v = 0.0;
                    ArcGIS.Core.CIM.CIMSymbolLayer[] symbolLayers = btf.qhk(cimmultiLayerSymbol);
                    for (int index = 0; index < symbolLayers.Length; ++index)
                    {
                        ArcGIS.Core.CIM.CIMSymbolLayer symbolLayer = symbolLayers[index];
                        ArcGIS.Core.CIM.CIMMarker cimMarker = symbolLayer as ArcGIS.Core.CIM.CIMMarker;
                        // Point symbols consider only marker layers; for example, markers
                        // measuring 6 and 10 through bzd.qtg give 10.
                        if (symbol is ArcGIS.Core.CIM.CIMPointSymbol)
                        {
                            if (cimMarker == null)
                                continue;
                            double num = bzd.qtg(cimMarker);
                            if (cimMarker is ArcGIS.Core.CIM.CIMglTFMarker3D gltfMarker)
                            {
                                // For a glTF 3D marker, the dominant axis picks uof or uoh in
                                // place of the bzd.qtg value; any other axis keeps bzd.qtg.
                                switch (SharedInstanceHolder457.uod(gltfMarker))
                                {
                                    case ArcGIS.Core.CIM.DominantSizeAxis.X:
                                        num = SharedInstanceHolder458.uof(gltfMarker);
                                        break;
                                    case ArcGIS.Core.CIM.DominantSizeAxis.Y:
                                        num = SharedInstanceHolder459.uoh(gltfMarker);
                                        break;
                                }
                            }

                            if (num > v)
                                v = num;

                            continue;
                        }

                        // Line and polygon symbols count strokes by buo.qkc, stroke-placed markers
                        // by bzd.qtg, and fill layers by recursing into the symbol from uol.
                        if (polygonSymbol == null && lineSymbol == null)
                            continue;

                        if (symbolLayer is ArcGIS.Core.CIM.CIMStroke cimStroke)
                        {
                            if (buo.qkc(cimStroke) > v)
                                v = buo.qkc(cimStroke);

                            continue;
                        }

                        // Markers with any other placement are ignored for line and polygon
                        // symbols.
                        if (cimMarker != null &&
                            SharedInstanceHolder460.uoj(cimMarker) is ArcGIS.Core.CIM.CIMMarkerStrokePlacement)
                        {
                            double num1 = bzd.qtg(cimMarker);
                            if (num1 > v)
                                v = num1;

                            continue;
                        }

                        if (symbolLayer is ArcGIS.Core.CIM.CIMFill cimFill &&
                            SharedInstanceHolder461.uol(cimFill) != null)
                        {
                            // The recursion returns 0.0 for a nested symbol it cannot measure, so
                            // such a fill never lowers the maximum.
                            double d = GetLargestMarkerExtent(SharedInstanceHolder461.uol(cimFill));
                            if (d > v)
                                v = d;
                        }
                    }

                    return v;
                }
        }

        return 0.0;
    }

    /// <summary>
    /// Appends colors of eligible layers to the caller's list and returns true when at least one
    /// layer was eligible, even if uor caused every one of them to be skipped and no color was
    /// added.
    /// </summary>
    internal static bool TryCollectSymbolColors(
    ArcGIS.Core.CIM.CIMSymbol symbol,
    bool outline,
    List<ArcGIS.Core.CIM.CIMColor> colors)
    {
        ArcGIS.Core.CIM.CIMMultiLayerSymbol multiLayerSymbol = symbol as ArcGIS.Core.CIM.CIMMultiLayerSymbol;
        ArcGIS.Core.CIM.CIMPolygonSymbol polygonSymbol = symbol as ArcGIS.Core.CIM.CIMPolygonSymbol;
        // A text symbol is handled through the polygon symbol from btb.qhc, so it follows the
        // polygon outline/fill rules; when btb.qhc returns null the method returns false.
        if (symbol is ArcGIS.Core.CIM.CIMTextSymbol cimtextSymbol)
        {
            polygonSymbol = btb.qhc(cimtextSymbol);
            multiLayerSymbol = polygonSymbol;
        }

        if (multiLayerSymbol == null || btf.qhk(multiLayerSymbol) == null)
            return false;
        // Example: a polygon symbol with outline=true keeps strokes and drops fills; outline=false
        // keeps fills and drops strokes; a mesh symbol drops both and accepts only material
        // layers, though markers without fill or stroke placement still pass IsMarkerIncluded.
        bool isMesh = symbol is ArcGIS.Core.CIM.CIMMeshSymbol;
        bool includeStrokes = !isMesh;
        bool includeFills = !isMesh;
        if (polygonSymbol != null)
        {
            if (outline)
                includeFills = false;
            else
                includeStrokes = false;
        }

        bool found = false;
        ArcGIS.Core.CIM.CIMSymbolLayer[] symbolLayers = btf.qhk(multiLayerSymbol);
        for (int index = 0; index < symbolLayers.Length; ++index)
        {
            ArcGIS.Core.CIM.CIMSymbolLayer symbolLayer = symbolLayers[index];
            if (symbolLayer == null)
                continue;
            // Procedural layers count as found but contribute no color.
            if (symbolLayer is ArcGIS.Core.CIM.CIMProceduralSymbolLayer)
            {
                found = true;
                continue;
            }

            if (symbolLayer is ArcGIS.Core.CIM.CIMMarker marker &&
                IsMarkerIncluded(marker, includeFills, includeStrokes))
            {
                found = true;
                // The uor check only decides whether colors are read; eligibility is already
                // recorded in found.
                if (!SharedInstanceHolder464.uor(symbolLayer))
                    CollectMarkerColors(marker, colors);
                continue;
            }

            if (symbolLayer is ArcGIS.Core.CIM.CIMStroke stroke && includeStrokes)
            {
                found = true;
                if (!SharedInstanceHolder464.uor(symbolLayer))
                    CollectStrokeColors(stroke, colors);
                continue;
            }

            if (symbolLayer is ArcGIS.Core.CIM.CIMFill fill && includeFills)
            {
                found = true;
                if (!SharedInstanceHolder464.uor(symbolLayer))
                    CollectFillColors(fill, colors);
                continue;
            }

            if (symbolLayer is ArcGIS.Core.CIM.CIMMaterialSymbolLayer material && isMesh)
            {
                found = true;
                if (!SharedInstanceHolder464.uor(symbolLayer))
                    CollectMaterialColors(material, colors);
            }
        }

        return found;
    }

    private static void CollectMaterialColors(
    ArcGIS.Core.CIM.CIMMaterialSymbolLayer material,
    List<ArcGIS.Core.CIM.CIMColor> colors)
    {
        if (material == null)
            return;
        AddColor(SharedInstanceHolder469.upb(material), colors, null);
    }

    /// <summary>
    /// The monochrome picture case must stay above the unguarded picture case, because C# takes the
    /// first matching case and the unguarded one would otherwise catch every picture fill.
    /// </summary>
    private static void CollectFillColors(ArcGIS.Core.CIM.CIMFill fill, List<ArcGIS.Core.CIM.CIMColor> colors)
    {
        switch (fill)
        {
            case null:
                break;
            case ArcGIS.Core.CIM.CIMSolidFill cimSolidFill:
                AddColor(bzr.qui(cimSolidFill), colors, null);
                break;
            case ArcGIS.Core.CIM.CIMHatchFill cimHatchFill:
                // Hatch fills recurse with outline=false, so a nested polygon symbol contributes
                // its fills rather than its strokes.
                TryCollectSymbolColors(SharedInstanceHolder471.upf(cimHatchFill), false, colors);
                break;
            case ArcGIS.Core.CIM.CIMPictureFill cimPictureFill when
            IsMonochromeImage(SharedInstanceHolder472.uph(cimPictureFill)):
                CollectSubstitutionColors(SharedInstanceHolder474.upl(cimPictureFill), colors);
                break;
            case ArcGIS.Core.CIM.CIMPictureFill cimPictureFill:
                // Unlike the other calls, a missing picture-fill tint is replaced with
                // CreateDefaultColor instead of AddColor's built-in replacement.
                AddColor(SharedInstanceHolder476.upp(cimPictureFill), colors,
                    CreateDefaultColor());
                break;
            case ArcGIS.Core.CIM.CIMWaterFill cimWaterFill:
                AddColor(SharedInstanceHolder478.upt(cimWaterFill), colors, null);
                break;
        }
    }

    /// <summary>
    /// Builds a fresh CIMRGBColor on each call, so callers never share one instance; the three
    /// setters receive 255 and bvu.qmo receives 100.
    /// </summary>
    private static ArcGIS.Core.CIM.CIMColor CreateDefaultColor()
    {
        ArcGIS.Core.CIM.CIMRGBColor cimrgbColor = new ArcGIS.Core.CIM.CIMRGBColor();
        bvs.qmk(cimrgbColor, 255f);
        bvr.qmi(cimrgbColor, 255f);
        bvq.qmg(cimrgbColor, 255f);
        bvu.qmo(cimrgbColor, 100f);
        return cimrgbColor;
    }

    private static void CollectStrokeColors(ArcGIS.Core.CIM.CIMStroke stroke, List<ArcGIS.Core.CIM.CIMColor> colors)
    {
        switch (stroke)
        {
            case null:
                break;
            case ArcGIS.Core.CIM.CIMSolidStroke cimSolidStroke:
                AddColor(bum.qjy(cimSolidStroke), colors, null);
                break;
            case ArcGIS.Core.CIM.CIMPictureStroke cimPictureStroke when
            IsMonochromeImage(SharedInstanceHolder479.upv(cimPictureStroke)):
                CollectSubstitutionColors(SharedInstanceHolder480.upx(cimPictureStroke), colors);
                break;
            case ArcGIS.Core.CIM.CIMPictureStroke cimPictureStroke:
                AddColor(SharedInstanceHolder481.upz(cimPictureStroke), colors, null);
                break;
        }
    }

    /// <summary>
    /// Marker kinds not listed here add nothing; character and vector markers recurse into their
    /// nested symbols with outline=false.
    /// </summary>
    private static void CollectMarkerColors(ArcGIS.Core.CIM.CIMMarker marker, List<ArcGIS.Core.CIM.CIMColor> colors)
    {
        switch (marker)
        {
            case ArcGIS.Core.CIM.CIMCharacterMarker cimCharacterMarker:
                TryCollectSymbolColors(cau.qwo(cimCharacterMarker), false, colors);
                break;
            case ArcGIS.Core.CIM.CIMPictureMarker cimPictureMarker when
            IsMonochromeImage(byn.qsa(cimPictureMarker)):
                CollectSubstitutionColors(SharedInstanceHolder482.uqb(cimPictureMarker), colors);
                break;
            case ArcGIS.Core.CIM.CIMPictureMarker cimPictureMarker:
                AddColor(SharedInstanceHolder483.uqd(cimPictureMarker), colors, null);
                break;
            case ArcGIS.Core.CIM.CIMglTFMarker3D cimMarker:
                // A glTF marker adds a color only when bsp.qge returns true for the uqf value
                // compared with null.
                if (bsp.qge(SharedInstanceHolder484.uqf(cimMarker), null))
                    AddColor(SharedInstanceHolder484.uqf(cimMarker), colors, null);
                break;
            case ArcGIS.Core.CIM.CIMVectorMarker cimVectorMarker:
                CollectVectorMarkerColors(cimVectorMarker, colors);
                break;
        }
    }

    /// <summary>
    /// Adds at most one entry per call, and none when an equal color is already present.
    /// </summary>
    private static void AddColor(ArcGIS.Core.CIM.CIMColor color,
    List<ArcGIS.Core.CIM.CIMColor> colors,
    ArcGIS.Core.CIM.CIMColor fallback = null)
    {
        // When but.qkm matches the color against null, the fallback is used; without a fallback, a
        // new RGB color is built with 255 for the three bvs/bvr/bvq setters, 0 for bvu.qmo, and
        // null passed to uqj.
        if (but.qkm(color, null))
        {
            ArcGIS.Core.CIM.CIMColor replacement = fallback;
            if (fallback == null)
            {
                replacement = new ArcGIS.Core.CIM.CIMRGBColor();
                bvs.qmk(replacement, 255f);
                bvr.qmi(replacement, 255f);
                bvq.qmg(replacement, 255f);
                bvu.qmo(replacement, 0f);
                SharedInstanceHolder486.uqj(replacement, null);
            }

            color = replacement;
        }

        // The enumeration stops at the first entry for which uqp reports a match, so uqt is
        // reached only when uqp matched nothing; the finally block disposes the enumerator on
        // either exit.
        List<ArcGIS.Core.CIM.CIMColor>.Enumerator enumerator = SharedInstanceHolder487.uql(colors);
        try
        {
            while (SharedInstanceHolder490.uqr(ref enumerator))
            {
                ArcGIS.Core.CIM.CIMColor current = SharedInstanceHolder488.uqn(ref enumerator);
                if (SharedInstanceHolder489.uqp(color, current))
                    return;
            }
        }
        finally
        {
            enumerator.Dispose();
        }

        SharedInstanceHolder491.uqt(colors, color);
    }

    /// <summary>
    /// Only the first substitution is read; a null or empty array adds nothing.
    /// </summary>
    private static void CollectSubstitutionColors(
    ArcGIS.Core.CIM.CIMColorSubstitution[] substitutions,
    List<ArcGIS.Core.CIM.CIMColor> colors)
    {
        if (substitutions is { Length: not 0 })
            AddColor(SharedInstanceHolder492.uqv(substitutions[0]), colors, null);
    }

    /// <summary>
    /// Recolors eligible layers in place, using the same selection rules as TryCollectSymbolColors;
    /// mesh symbols also accept CIMSolidMeshEdge layers. A polygon symbol with no eligible layer
    /// gets a new layer carrying the color.
    /// </summary>
    internal static void ApplyColorToSymbol(
    ArcGIS.Core.CIM.CIMSymbol symbol,
    bool outline,
    ArcGIS.Core.CIM.CIMColor color)
    {
        ArcGIS.Core.CIM.CIMMultiLayerSymbol multiLayerSymbol = symbol as ArcGIS.Core.CIM.CIMMultiLayerSymbol;
        ArcGIS.Core.CIM.CIMPolygonSymbol polygonSymbol = symbol as ArcGIS.Core.CIM.CIMPolygonSymbol;
        if (symbol is ArcGIS.Core.CIM.CIMTextSymbol cimtextSymbol)
        {
            polygonSymbol = btb.qhc(cimtextSymbol);
            multiLayerSymbol = polygonSymbol;
        }

        if (multiLayerSymbol == null || btf.qhk(multiLayerSymbol) == null)
            return;
        bool isMesh = symbol is ArcGIS.Core.CIM.CIMMeshSymbol;
        bool includeStrokes = !isMesh;
        bool includeFills = !isMesh;
        if (polygonSymbol != null)
        {
            if (outline)
                includeFills = false;
            else
                includeStrokes = false;
        }

        bool applied = false;
        ArcGIS.Core.CIM.CIMSymbolLayer[] symbolLayers = btf.qhk(multiLayerSymbol);
        for (int index = 0; index < symbolLayers.Length; ++index)
        {
            ArcGIS.Core.CIM.CIMSymbolLayer symbolLayer = symbolLayers[index];
            if (symbolLayer == null)
                continue;
            if (symbolLayer is ArcGIS.Core.CIM.CIMMarker marker &&
                IsMarkerIncluded(marker, includeFills, includeStrokes))
            {
                applied = true;
                if (!SharedInstanceHolder464.uor(symbolLayer))
                    ApplyColorToMarker(marker, color);
                continue;
            }

            if (symbolLayer is ArcGIS.Core.CIM.CIMStroke stroke && includeStrokes)
            {
                applied = true;
                if (!SharedInstanceHolder464.uor(symbolLayer))
                    ApplyColorToStroke(stroke, color);
            }
            else if (symbolLayer is ArcGIS.Core.CIM.CIMFill fill && includeFills)
            {
                applied = true;
                if (!SharedInstanceHolder464.uor(symbolLayer))
                    ApplyColorToFill(fill, color);
            }
            else if (symbolLayer is ArcGIS.Core.CIM.CIMMaterialSymbolLayer material && isMesh)
            {
                applied = true;
                if (!SharedInstanceHolder464.uor(symbolLayer))
                    ApplyColorToMaterial(material, color);
            }
            else if (symbolLayer is ArcGIS.Core.CIM.CIMSolidMeshEdge meshEdge && isMesh)
            {
                applied = true;
                if (!SharedInstanceHolder464.uor(symbolLayer))
                    ApplyColorToMeshEdge(meshEdge, color);
            }
        }

        // Only a polygon symbol, including one from a text symbol, reaches this point, so exactly
        // one of includeFills and includeStrokes is true and only one of the two blocks below
        // runs.
        if (applied || polygonSymbol == null)
            return;

        if (includeFills)
        {
            // Layers are copied into a list, the new solid fill is passed to url, and the array
            // from urn is written back through urp.
            List<ArcGIS.Core.CIM.CIMSymbolLayer> cimSymbolLayerList =
            SharedInstanceHolder498.urh(btf.qhk(multiLayerSymbol));
            SharedInstanceHolder500.url(cimSymbolLayerList, CreateSolidFill(color));
            SharedInstanceHolder502.urp(multiLayerSymbol, SharedInstanceHolder501.urn(cimSymbolLayerList));
        }

        if (!includeStrokes)
            return;

        List<ArcGIS.Core.CIM.CIMSymbolLayer> strokeLayerList =
        SharedInstanceHolder498.urh(btf.qhk(multiLayerSymbol));
        // Example: a polygon symbol holding only a solid fill, recolored with outline=true, gets a
        // solid stroke of width 0.0 inserted at index 0, ahead of the existing fill.
        SharedInstanceHolder504.urt(strokeLayerList, 0, CreateSolidStroke(color, 0.0));
        SharedInstanceHolder502.urp(multiLayerSymbol, SharedInstanceHolder501.urn(strokeLayerList));
    }

    /// <summary>
    /// Mirrors CollectStrokeColors case for case, so any stroke kind read there is also written
    /// here.
    /// </summary>
    private static void ApplyColorToStroke(ArcGIS.Core.CIM.CIMStroke stroke, ArcGIS.Core.CIM.CIMColor color)
    {
        switch (stroke)
        {
            case null:
                break;
            case ArcGIS.Core.CIM.CIMSolidStroke cimSolidStroke:
                SharedInstanceHolder505.urv(cimSolidStroke, color);
                break;
            case ArcGIS.Core.CIM.CIMPictureStroke cimPictureStroke when
            IsMonochromeImage(SharedInstanceHolder479.upv(cimPictureStroke)):
                ApplyColorToSubstitutions(SharedInstanceHolder480.upx(cimPictureStroke), color);
                break;
            case ArcGIS.Core.CIM.CIMPictureStroke cimPictureStroke:
                SharedInstanceHolder507.urz(cimPictureStroke, color);
                break;
        }
    }

    /// <summary>
    /// Mirrors CollectFillColors; the monochrome picture case again has to precede the plain
    /// picture case.
    /// </summary>
    private static void ApplyColorToFill(ArcGIS.Core.CIM.CIMFill fill, ArcGIS.Core.CIM.CIMColor color)
    {
        switch (fill)
        {
            case null:
                break;
            case ArcGIS.Core.CIM.CIMSolidFill cimSolidFill:
                SharedInstanceHolder508.usb(cimSolidFill, color);
                break;
            case ArcGIS.Core.CIM.CIMHatchFill cimHatchFill:
                // Hatch fills recolor their nested symbol with outline=false, matching the collect
                // pass.
                ApplyColorToSymbol(SharedInstanceHolder471.upf(cimHatchFill), false, color);
                break;
            case ArcGIS.Core.CIM.CIMPictureFill cimPictureFill when
            IsMonochromeImage(SharedInstanceHolder472.uph(cimPictureFill)):
                ApplyColorToSubstitutions(SharedInstanceHolder474.upl(cimPictureFill), color);
                break;
            case ArcGIS.Core.CIM.CIMPictureFill cimPictureFill:
                SharedInstanceHolder509.usd(cimPictureFill, color);
                break;
            case ArcGIS.Core.CIM.CIMWaterFill cimWaterFill:
                SharedInstanceHolder510.usf(cimWaterFill, color);
                break;
        }
    }

    private static void ApplyColorToMaterial(ArcGIS.Core.CIM.CIMMaterialSymbolLayer material, ArcGIS.Core.CIM.CIMColor color)
    {
        if (material == null)
            return;
        SharedInstanceHolder511.ush(material, color);
    }

    private static void ApplyColorToMeshEdge(ArcGIS.Core.CIM.CIMSolidMeshEdge meshEdge, ArcGIS.Core.CIM.CIMColor color)
    {
        if (meshEdge == null)
            return;
        SharedInstanceHolder512.usj(meshEdge, color);
    }

    /// <summary>
    /// Builds a solid stroke with round caps and joins, the Strip 3D line style, 4.0 passed to ust,
    /// and the width passed to usv; ApplyColorToSymbol passes 0.0 instead of the 1.0 default.
    /// </summary>
    private static ArcGIS.Core.CIM.CIMStroke CreateSolidStroke(ArcGIS.Core.CIM.CIMColor color, double width = 1.0)
    {
        ArcGIS.Core.CIM.CIMSolidStroke p = new ArcGIS.Core.CIM.CIMSolidStroke();
        SharedInstanceHolder505.urv(p, color);
        // The string is " S" joined to the text of SingletonHolder4212.svu(); CreateSolidFill uses
        // " F", so strokes and fills built here differ in their prefix.
        MarkerUrlSetter.Set(p, StringJoiner.Concat(" S", SingletonHolder4212.svu().ToString()));
        SharedInstanceHolder513.usl(p, ArcGIS.Core.CIM.LineCapStyle.Round);
        SharedInstanceHolder514.usn(p, ArcGIS.Core.CIM.LineJoinStyle.Round);
        SharedInstanceHolder515.usp(p, false);
        SharedInstanceHolder516.usr(p, ArcGIS.Core.CIM.Simple3DLineStyle.Strip);
        SharedInstanceHolder517.ust(p, 4.0);
        SharedInstanceHolder518.usv(p, width);
        SharedInstanceHolder519.usx(p, false);
        SharedInstanceHolder520.usz(p, true);
        return p;
    }

    /// <summary>
    /// Builds a solid fill with usx set to false and usz set to true, the same flags the stroke
    /// builder sets.
    /// </summary>
    internal static ArcGIS.Core.CIM.CIMFill CreateSolidFill(ArcGIS.Core.CIM.CIMColor color)
    {
        ArcGIS.Core.CIM.CIMSolidFill p = new ArcGIS.Core.CIM.CIMSolidFill();
        SharedInstanceHolder508.usb(p, color);
        SharedInstanceHolder519.usx(p, false);
        SharedInstanceHolder520.usz(p, true);
        MarkerUrlSetter.Set(p, StringJoiner.Concat(" F", SingletonHolder4212.svu().ToString()));
        return p;
    }

    /// <summary>
    /// Example: with fills included and strokes excluded (a polygon recolored with outline=false),
    /// a fill-placed marker returns true and a stroke-placed marker returns false; a marker whose
    /// uoj value has neither placement type returns true in every combination.
    /// </summary>
    private static bool IsMarkerIncluded(ArcGIS.Core.CIM.CIMMarker marker, bool includeFills, bool includeStrokes)
    {
        if (marker == null)
            return false;
        if (!includeFills && SharedInstanceHolder460.uoj(marker) is ArcGIS.Core.CIM.CIMMarkerFillPlacement)
            return false;
        if (includeStrokes)
            return true;
        return !(SharedInstanceHolder460.uoj(marker) is ArcGIS.Core.CIM.CIMMarkerStrokePlacement);
    }

    private static void ApplyColorToMarker(ArcGIS.Core.CIM.CIMMarker marker, ArcGIS.Core.CIM.CIMColor color)
    {
        switch (marker)
        {
            case ArcGIS.Core.CIM.CIMCharacterMarker cimCharacterMarker:
                ApplyColorToSymbol(cau.qwo(cimCharacterMarker), false, color);
                break;
            case ArcGIS.Core.CIM.CIMPictureMarker cimPictureMarker when
            IsMonochromeImage(byn.qsa(cimPictureMarker)):
                ApplyColorToSubstitutions(SharedInstanceHolder482.uqb(cimPictureMarker), color);
                break;
            case ArcGIS.Core.CIM.CIMPictureMarker cimPictureMarker:
                // Non-monochrome picture markers are recolored by MarkerColorizer.Apply, while the
                // collect pass reads their color through uqd.
                MarkerColorizer.Apply(cimPictureMarker, color);
                break;
            case ArcGIS.Core.CIM.CIMglTFMarker3D cimMarker:
                // Uses the same bsp.qge guard as the collect pass, so a glTF marker is written
                // only when its color would be read.
                if (bsp.qge(SharedInstanceHolder484.uqf(cimMarker), null))
                    SharedInstanceHolder521.utb(cimMarker, color);
                break;
            case ArcGIS.Core.CIM.CIMVectorMarker cimVectorMarker:
                ApplyColorToVectorMarker(cimVectorMarker, color);
                break;
        }
    }

    /// <summary>
    /// Returns true only for a non-null string that contains the searched text and whose data after
    /// it loads as a Bitmap with PixelFormat.Format1bppIndexed; a missing match returns false.
    /// </summary>
    private static bool IsMonochromeImage(string b)
    {
        bool flag;
        try
        {
            if (b == null)
            {
                flag = false;
            }
            else
            {
                // tyz returns -1 when the text is absent, and that result short-circuits to false
                // without any decoding.
                int index = SharedInstanceHolder260.tyz(b, StringDecoder.Decode("9\u0011\u001A\u0012\a3\u000F\n0+U\u001F\u0011-\n\u001A\u007F$\u000312", 62910));
                if (index == -1)
                {
                    flag = false;
                }
                else
                {
                    // The read starts 8 characters after the match start and runs to the end of
                    // the string; bys.qsk turns that text into bytes for the stream.
                    int num = index + 8;
                    string s = ahl.njt(b, num, LengthProvider.ngv(b) - num);
                    MemoryStream memoryStream = ByteUtil.ToStream(bys.qsk(s));
                    try
                    {
                        Bitmap bitmap = SharedInstanceHolder523.utf(memoryStream);
                        try
                        {
                            flag = cer.rej(bitmap) == PixelFormat.Format1bppIndexed;
                        }
                        finally
                        {
                            // The bitmap and then the stream are passed to EnumeratorDisposer.nfj
                            // in finally blocks, so both are handled even when reading the pixel
                            // format throws.
                            if (bitmap != null)
                                EnumeratorDisposer.nfj(bitmap);
                        }
                    }
                    finally
                    {
                        if (memoryStream != null)
                            EnumeratorDisposer.nfj(memoryStream);
                    }
                }
            }
        }
        catch
        {
            // Any exception from parsing, decoding or loading the image counts as not monochrome,
            // so a bad image falls back to the plain tint path.
            flag = false;
        }

        return flag;
    }

    /// <summary>
    /// Only the first substitution is recolored; a null or empty array leaves the layer unchanged.
    /// </summary>
    private static void ApplyColorToSubstitutions(
    ArcGIS.Core.CIM.CIMColorSubstitution[] substitutions,
    ArcGIS.Core.CIM.CIMColor color)
    {
        if (substitutions is { Length: not 0 })
            SharedInstanceHolder524.uth(substitutions[0], color);
    }

    /// <summary>
    /// Each marker graphic's symbol goes through TryCollectSymbolColors with outline=false, and the
    /// boolean it returns is ignored; a null marker or a null graphics array adds nothing.
    /// </summary>
    private static void CollectVectorMarkerColors(ArcGIS.Core.CIM.CIMVectorMarker marker, List<ArcGIS.Core.CIM.CIMColor> colors)
    {
        ArcGIS.Core.CIM.CIMMarkerGraphic[] markerGraphics = marker == null ? null : cbb.qxc(marker);
        if (markerGraphics == null)
            return;

        for (int index = 0; index < markerGraphics.Length; ++index)
            TryCollectSymbolColors(bzk.qtu(markerGraphics[index]), false, colors);
    }

    /// <summary>
    /// Applies the color to every graphic's symbol with outline=false, so a polygon graphic with no
    /// fill gets a new solid fill added.
    /// </summary>
    private static void ApplyColorToVectorMarker(ArcGIS.Core.CIM.CIMVectorMarker marker, ArcGIS.Core.CIM.CIMColor color)
    {
        ArcGIS.Core.CIM.CIMMarkerGraphic[] markerGraphics = marker == null ? null : cbb.qxc(marker);
        if (markerGraphics == null)
            return;

        for (int index = 0; index < markerGraphics.Length; ++index)
            ApplyColorToSymbol(bzk.qtu(markerGraphics[index]), false, color);
    }
}
