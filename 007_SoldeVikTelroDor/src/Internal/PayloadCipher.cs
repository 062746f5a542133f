/*
 * Wraps a fixed byte array and uses it with the shared LicenseContext.Session to transform data.
 * Encrypt passes the data and the stored bytes to pl.eeq, and Decrypt passes them to pm.ees.
 */
namespace SoldeVik.TelroDor.Internal;

internal sealed class PayloadCipher
{
    /// <summary>
    /// The reference is stored as given, and Payload returns that same array, so changes made
    /// through either affect later calls.
    /// </summary>
    private byte[] payload;
    public PayloadCipher(byte[] payload)
    {
        this.payload = payload;
    }
    public byte[] Payload
    {
        get
        {
            return payload;
        }
    }
    public byte[] Encrypt(
        byte[] data
    )
    {
        return pl.eeq(
            LicenseContext.Session,
            data,
            payload
        );
    }
    public byte[] Decrypt(
        byte[] data
    )
    {
        return pm.ees(
            LicenseContext.Session,
            data,
            payload
        );
    }
}
