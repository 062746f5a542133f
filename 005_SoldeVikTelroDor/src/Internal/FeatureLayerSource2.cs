/*
 * Feature-layer form of LayerItem3 that passes every constructor argument to the base and reports
 * validity from its own private flag.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    public sealed partial class FeatureLayerSource2(FeatureLayer featureLayer, CIMDataConnection dataConnection, string geodatabase, Severity? dsType = default, string path = "") : LayerItem3<FeatureLayer>(featureLayer, dataConnection, geodatabase, dsType, path)
    {
        private readonly bool _valid;
        public override bool IsValid => _valid;
    }
}
