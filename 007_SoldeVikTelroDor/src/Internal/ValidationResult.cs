namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The result of evaluating a licence record.
/// </summary>
public enum ValidationResult
{
    Invalid = 0,
    Valid = 1,
    LicenseActive = 2,
    LicenseExpired = 3,
    PerpetualActive = 4,
    PerpetualExpired = 5,
    TrialActive = 6,
    TrialExpired = 7,
}
