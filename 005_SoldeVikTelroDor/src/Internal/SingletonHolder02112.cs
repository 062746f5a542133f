using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The cartographic definition of a standalone table.
/// </summary>
internal static class SingletonHolder02112
{
    public static CIMStandaloneTable drke(StandaloneTable table) => table.GetDefinition() as CIMStandaloneTable;
}
