namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A session of the native licensing engine: decrypts licence payloads.
/// </summary>
internal interface bd
{
    byte[] Decrypt(byte[] key, byte[] input, string id);

    KeyState OpenStream(byte[] key, byte[] input, string id);
}
