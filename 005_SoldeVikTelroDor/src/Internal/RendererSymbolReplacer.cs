/*
 * Rebuilds a renderer for a target feature layer by passing each symbol of a source renderer,
 * together with one reference symbol taken from the target layer's current renderer, to
 * UpdateSymbol. The constructor captures the source renderer, both geometry types and the target
 * layer's renderer. BuildRenderer reads the reference symbol first, then rewrites the source
 * renderer's symbol references in place and returns that same source object. Simple, unique value
 * and class breaks renderers are handled; any other source type yields the target layer's renderer
 * unchanged.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Mapping;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class RendererSymbolReplacer
    {
        private esriGeometryType _originalLayerType;
        private esriGeometryType _targetLayerType;
        /// <summary>
        /// Holds the target layer's renderer until BuildRenderer handles a known source type, after
        /// which it holds the source renderer.
        /// </summary>
        private CIMRenderer _sourceRenderer;
        private CIMRenderer _targetRenderer;

        public RendererSymbolReplacer(CIMRenderer sourceRenderer, FeatureLayer targetLayer, esriGeometryType originalLayerType, esriGeometryType targetLayerType)
        {
            _sourceRenderer = sourceRenderer;
            _originalLayerType = originalLayerType;
            _targetLayerType = targetLayerType;
            // Read at construction, so CheckSymbol sees the target layer's renderer as it was
            // before any rebuild.
            _targetRenderer = targetLayer.GetRenderer();
        }

        /// <summary>
        /// Every swap follows one rule: the referenced symbol is replaced only when UpdateSymbol
        /// returns non-null; otherwise the old symbol stays. The edits land in the source
        /// renderer's own CIM objects, so the caller's source renderer is changed as well.
        /// </summary>
        public CIMRenderer BuildRenderer()
        {
            // Must run before _targetRenderer is reassigned below, or it would read the source
            // renderer instead of the target layer's.
            CIMSymbol targetSymbol = CheckSymbol();
            if (_sourceRenderer is CIMSimpleRenderer simpleRenderer)
            {
                CIMSymbolReference symbolRef = simpleRenderer.Symbol;
                CIMSymbol symbol = symbolRef.Symbol;
                CIMSymbol updatedSymbol = UpdateSymbol(symbol, targetSymbol);
                if (updatedSymbol != null)
                {
                    symbolRef.Symbol = updatedSymbol;
                }
                _targetRenderer = simpleRenderer;
                return _targetRenderer;
            }
            if (_sourceRenderer is CIMUniqueValueRenderer uniqueValueRenderer)
            {
                // Only the first group's classes are updated. A first group with three classes
                // plus a default symbol gives four UpdateSymbol calls, or five if the authoring
                // info is bivariate.
                var targetUniqueValGroup = uniqueValueRenderer.Groups.FirstOrDefault();
                if (targetUniqueValGroup != null)
                {
                    var valueClasses = targetUniqueValGroup.Classes;
                    for (int i = 0; i < valueClasses.Length; i++)
                    {
                        CIMSymbolReference targetUniqueMarkerRef = valueClasses[i].Symbol;
                        CIMSymbol targetUniqueMarker = targetUniqueMarkerRef.Symbol;
                        CIMSymbol updatedUniqueSymbol = UpdateSymbol(targetUniqueMarker, targetSymbol);
                        if (updatedUniqueSymbol != null)
                        {
                            targetUniqueMarkerRef.Symbol = updatedUniqueSymbol;
                        }
                    }
                }
                // Process default symbol
                CIMSymbolReference defaultSymbolRef = uniqueValueRenderer.DefaultSymbol;
                if (defaultSymbolRef != null)
                {
                    CIMSymbol defaultSymbol = defaultSymbolRef.Symbol;
                    CIMSymbol updatedDefaultSymbol = UpdateSymbol(defaultSymbol, targetSymbol);
                    if (updatedDefaultSymbol != null)
                    {
                        defaultSymbolRef.Symbol = updatedDefaultSymbol;
                    }
                }

                // Bivariate authoring info also carries the overlay center unit's cutout symbol,
                // which goes through UpdateSymbol as well.
                if (uniqueValueRenderer.AuthoringInfo is CIMBivariateRendererAuthoringInfo authoringInfo)
                {
                    CIMSymbolReference cutSymbolRef = authoringInfo.OverlayCenterUnit.CutoutSymbol;

                    CIMSymbol cutSymbol = cutSymbolRef.Symbol;

                    CIMSymbol updatedCutSymbol = UpdateSymbol(cutSymbol, targetSymbol);
                    if (updatedCutSymbol != null)
                    {
                        cutSymbolRef.Symbol = updatedCutSymbol;
                    }
                }
                _targetRenderer = uniqueValueRenderer;
                return _targetRenderer;
            }

            if (_sourceRenderer is CIMClassBreaksRenderer classBreaksRenderer)
            {
                // Each break's symbol is updated, then the default and background symbols when
                // present.
                var breakList = classBreaksRenderer.Breaks;
                for (int i = 0; i < breakList.Length; i++)
                {
                    CIMSymbolReference breakSymbolRef = breakList[i].Symbol;
                    CIMSymbol breakSymbol = breakSymbolRef.Symbol;
                    CIMSymbol updatedBreakSymbol = UpdateSymbol(breakSymbol, targetSymbol);
                    if (updatedBreakSymbol != null)
                    {
                        breakSymbolRef.Symbol = updatedBreakSymbol;
                    }
                }
                // Process default symbol
                CIMSymbolReference sourceDefaultSymbolRef = classBreaksRenderer.DefaultSymbol;
                if (sourceDefaultSymbolRef != null)
                {
                    CIMSymbol sourceDefaultSymbol = sourceDefaultSymbolRef.Symbol;
                    CIMSymbol updatedDefaultSymbol = UpdateSymbol(sourceDefaultSymbol, targetSymbol);
                    if (updatedDefaultSymbol != null)
                    {
                        sourceDefaultSymbolRef.Symbol = updatedDefaultSymbol;
                    }
                }

                CIMSymbolReference backgroundSymbolRef = classBreaksRenderer.BackgroundSymbol;
                if (backgroundSymbolRef != null)
                {
                    CIMSymbol backgroundSymbol = backgroundSymbolRef.Symbol;
                    CIMSymbol updatedBackgroundSymbol = UpdateSymbol(backgroundSymbol, targetSymbol);
                    if (updatedBackgroundSymbol != null)
                    {
                        backgroundSymbolRef.Symbol = updatedBackgroundSymbol;
                    }
                }
                _targetRenderer = classBreaksRenderer;
                return _targetRenderer;
            }
            // Reached for any other renderer type.
            return _targetRenderer;
        }

        /// <summary>
        /// Picks the reference symbol: the single symbol of a simple renderer, or the default
        /// symbol of a unique value or class breaks renderer. Returns null when that default is
        /// missing or the renderer is of another type, and that null is passed to every
        /// UpdateSymbol call.
        /// </summary>
        private CIMSymbol CheckSymbol()
        {
            CIMSymbol symbol = null;
            if (_targetRenderer is CIMSimpleRenderer simpleRenderer)
            {
                symbol = simpleRenderer.Symbol.Symbol;
            }
            else if (_targetRenderer is CIMUniqueValueRenderer uniqueValRenderer)
            {
                symbol = uniqueValRenderer.DefaultSymbol?.Symbol;
            }
            else if (_targetRenderer is CIMClassBreaksRenderer classBreakRenderer)
            {
                symbol = classBreakRenderer.DefaultSymbol?.Symbol;
            }
            return symbol;
        }
    }
}
