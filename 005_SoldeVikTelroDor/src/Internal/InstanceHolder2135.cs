using ArcGIS.Desktop.Editing;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder2135
{
    public static EditOperation esyp(EnvelopeSelectionTool tool, string name) => tool.CreateEditOperation(name);
}
