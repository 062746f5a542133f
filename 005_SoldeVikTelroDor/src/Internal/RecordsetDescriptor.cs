namespace SoldeVik.TelroDor.Internal;

internal sealed class RecordsetDescriptor
{
    internal RecordsetDescriptor(ArcGIS.Core.Data.FeatureClass featureClass) => FeatureClass = featureClass;

    internal ArcGIS.Core.Data.FeatureClass FeatureClass { get; }
}
