namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The licence store session a licence record was read from.
/// </summary>
public partial class LicenseRecord
{
    internal ResourceSession Session { get; set; }
}
