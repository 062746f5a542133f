namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The native engine's state after its last call; an engine method that returns it is not checked again.
/// </summary>
internal enum CursorState
{
    Ok = 0,
}
