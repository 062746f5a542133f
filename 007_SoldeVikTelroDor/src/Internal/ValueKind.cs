namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The kind of a licence value read from the native store: absent, a remaining count, or a bounded range.
/// </summary>
public enum ValueKind
{
    None = 0,
    Remaining = 1,
    Bounded = 2,
}
