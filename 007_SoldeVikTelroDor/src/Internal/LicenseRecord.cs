namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A licence record read from the licence store, as the validator evaluates it.
/// </summary>
public class LicenseRecord
{
}
