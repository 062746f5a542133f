namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a command is running: the main tools gallery ignores a click meanwhile, as a command's Execute does.
/// </summary>
internal static class Slot049
{
    public static bool IsBlocked() => CancelMgr.Instance.IsExecutingCommand;
}
