using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Reads and sets the colours and the size of a symbol for <see cref="SymbolExtensions"/>: the symbol must be a polygon
    /// symbol where <c>polygon</c> is true and any other multilayer symbol where it is false; otherwise nothing is read or set.
    /// A polygon symbol's colours are those of its fills; a point or line symbol's those of all its layers, its markers' own
    /// symbols included.
    /// </summary>
    internal static class SymbolCheckExtensions
    {
        public static void ColorWithSymbolCheck(this CIMSymbol symbol, bool polygon, List<CIMColor> colors)
        {
            if (IsChecked(symbol, polygon))
                VisitColors((CIMMultiLayerSymbol)symbol, polygon, (get, set) => colors.Add(get()));
        }

        public static void SetColorWithSymbolCheck(this CIMSymbol symbol, bool polygon, CIMColor color)
        {
            if (IsChecked(symbol, polygon))
                VisitColors((CIMMultiLayerSymbol)symbol, polygon, (get, set) => set(color));
        }

        /// <summary>
        /// A point symbol's largest marker size, a line or polygon symbol's widest stroke; 0 for anything else.
        /// </summary>
        public static double SizeWithSymbolCheck(this CIMSymbol symbol)
        {
            CIMSymbolLayer[] layers = (symbol as CIMMultiLayerSymbol)?.SymbolLayers ?? Array.Empty<CIMSymbolLayer>();
            if (symbol is CIMPointSymbol)
                return layers.OfType<CIMMarker>().Select(marker => marker.Size).DefaultIfEmpty(0).Max();
            return layers.OfType<CIMStroke>().Select(stroke => stroke.Width).DefaultIfEmpty(0).Max();
        }

        private static bool IsChecked(CIMSymbol symbol, bool polygon) => symbol is CIMMultiLayerSymbol && (symbol is CIMPolygonSymbol) == polygon;

        private static void VisitColors(CIMMultiLayerSymbol symbol, bool fillsOnly, Action<Func<CIMColor>, Action<CIMColor>> visit)
        {
            foreach (CIMSymbolLayer layer in symbol.SymbolLayers ?? Array.Empty<CIMSymbolLayer>())
            {
                switch (layer)
                {
                    case CIMSolidFill fill when fill.Color != null:
                        visit(() => fill.Color, color => fill.Color = color);
                        break;
                    case CIMSolidStroke stroke when !fillsOnly && stroke.Color != null:
                        visit(() => stroke.Color, color => stroke.Color = color);
                        break;
                    case CIMCharacterMarker character when !fillsOnly && character.Symbol != null:
                        VisitColors(character.Symbol, false, visit);
                        break;
                    case CIMVectorMarker vector when !fillsOnly && vector.MarkerGraphics != null:
                        foreach (CIMMultiLayerSymbol graphicSymbol in vector.MarkerGraphics.Select(graphic => graphic.Symbol).OfType<CIMMultiLayerSymbol>())
                            VisitColors(graphicSymbol, false, visit);
                        break;
                }
            }
        }
    }
}
