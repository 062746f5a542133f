namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a command is being executed, so that a command started while another one runs is not run.
/// </summary>
internal sealed class CancelMgr
{
    public static CancelMgr Instance { get; } = new CancelMgr();

    public bool IsExecutingCommand { get; set; }

    /// <summary>
    /// Back to the idle state, before a command starts.
    /// </summary>
    public void Reset() => IsExecutingCommand = false;
}
