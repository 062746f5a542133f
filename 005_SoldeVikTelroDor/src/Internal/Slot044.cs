using SoldeVik.TelroDor.Tools;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the help topic of a tool, for the dialogs that ask about it.
/// </summary>
internal static class Slot044
{
    public static int? GetHelpId(ComponentBase tool) => tool.HelpId;
}
