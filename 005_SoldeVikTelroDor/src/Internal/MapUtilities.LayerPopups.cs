using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

// Whether a layer or table shows pop-ups and map tips (the copied show pop-ups / show map tips properties), read from and written to its definition.
internal sealed partial class MapUtilities
{
    public static void SetShowPopups(MapMember member, bool show)
    {
        if (member is Layer layer && layer.GetDefinition() is CIMBaseLayer layerDefinition)
        {
            layerDefinition.ShowPopups = show;
            layer.SetDefinition(layerDefinition);
        }
        else if (member is StandaloneTable table && table.GetDefinition() is CIMStandaloneTable tableDefinition)
        {
            tableDefinition.ShowPopups = show;
            table.SetDefinition(tableDefinition);
        }
    }

    public static bool GetShowPopups(MapMember member) => member switch
    {
        Layer layer => layer.GetDefinition()?.ShowPopups ?? false,
        StandaloneTable table => (table.GetDefinition() as CIMStandaloneTable)?.ShowPopups ?? false,
        _ => false,
    };

    public static void SetShowMapTips(CIMBaseLayer definition, bool show) => definition.ShowMapTips = show;

    public static bool GetShowMapTips(CIMBaseLayer definition) => definition?.ShowMapTips ?? false;
}
