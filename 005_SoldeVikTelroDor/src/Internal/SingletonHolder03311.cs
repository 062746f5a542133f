using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Gives a standalone table its (changed) cartographic definition.
/// </summary>
internal static class SingletonHolder03311
{
    public static void drlc(StandaloneTable table, CIMStandaloneTable definition) => table.SetDefinition(definition);
}
