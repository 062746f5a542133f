namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// How the native store registers a session's licence handle (the session's WorkMode, as the engine takes it).
/// </summary>
internal enum RegistrationMode
{
    Default = 0,
    Linked = 1,
}
