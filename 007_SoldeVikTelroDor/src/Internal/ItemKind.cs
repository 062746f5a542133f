namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The kind of a licence item read from the native store.
/// </summary>
public enum ItemKind
{
    None = 0,
    Primary = 1,
    Secondary = 2,
}
