using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed partial class RendererSymbolReplacer
    {
        /// <summary>
        /// A symbol for the target layer's geometry type in place of a source symbol of another kind, in the source symbol's colour:
        /// a copy of the target renderer's symbol where it is of that kind, else a plain one; null when the source symbol already fits.
        /// </summary>
        private CIMSymbol UpdateSymbol(CIMSymbol symbol, CIMSymbol targetSymbol)
        {
            if (symbol == null || FitsTarget(symbol))
                return null;
            CIMColor color = symbol.GetColor();
            CIMSymbol updated = targetSymbol != null && FitsTarget(targetSymbol)
                ? (CIMSymbol)CIMObject.FromJson(targetSymbol.ToJson())
                : _targetLayerType switch
                {
                    esriGeometryType.esriGeometryPoint or esriGeometryType.esriGeometryMultipoint => ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructPointSymbol(color),
                    esriGeometryType.esriGeometryPolyline => ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructLineSymbol(color, 1),
                    esriGeometryType.esriGeometryPolygon or esriGeometryType.esriGeometryEnvelope => ArcGIS.Desktop.Mapping.SymbolFactory.Instance.ConstructPolygonSymbol(color),
                    _ => null
                };
            if (updated != null && color != null)
                updated.SetColor(color);
            return updated;
        }

        private bool FitsTarget(CIMSymbol symbol) => _targetLayerType switch
        {
            esriGeometryType.esriGeometryPoint or esriGeometryType.esriGeometryMultipoint => symbol is CIMPointSymbol,
            esriGeometryType.esriGeometryPolyline => symbol is CIMLineSymbol,
            esriGeometryType.esriGeometryPolygon or esriGeometryType.esriGeometryEnvelope => symbol is CIMPolygonSymbol,
            _ => true
        };
    }
}
