using SoldeVik.TelroDor.Tools;

namespace SoldeVik.TelroDor.Internal;

internal static class ToolStateSerializer
{
    public static void Save(ToolBase tool) => tool.SaveParametersState();

    public static void Load(ToolBase tool) => tool.LoadParametersState();
}
