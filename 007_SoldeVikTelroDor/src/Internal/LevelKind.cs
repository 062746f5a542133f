namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The licence level read from the native store.
/// </summary>
public enum LevelKind
{
    None = 0,
    Timed = 1,
    Standard = 2,
    Extended = 3,
}
