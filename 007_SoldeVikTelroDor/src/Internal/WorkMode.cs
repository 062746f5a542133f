namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// How the native store works with a session's licence data.
/// </summary>
public enum WorkMode
{
    Default = 0,
    Linked = 1,
}
