namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The kind of a licence, as the licensing engine numbers it.
/// </summary>
public enum LicenseCertificate
{
}
