namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The two byte arrays of key data that the native engine hands back for a licence.
/// </summary>
public class KeyMaterial
{
    public byte[] FirstPart { get; set; }

    public byte[] SecondPart { get; set; }
}
