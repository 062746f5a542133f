namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// How a licence resource session was loaded into the native store, and whether it is still held.
/// </summary>
public enum LoadMode
{
    Append = 0,
    Replace = 1,
    Active = 2,
    Released = 3,
}
