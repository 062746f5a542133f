namespace SoldeVik.TelroDor.Internal;

public sealed class RasterDescriptor2
{
    internal RasterDescriptor2(ArcGIS.Core.Data.Table table) => Table = table;

    internal ArcGIS.Core.Data.Table Table { get; }
}
