namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A session of the native licensing engine: encrypts and decrypts licence payloads.
/// </summary>
internal interface bd
{
    byte[] Decrypt(byte[] key, byte[] input, string id);

    KeyState OpenStream(byte[] key, byte[] input, string id);

    byte[] Encrypt(byte[] data, byte[] key);

    byte[] Decrypt(byte[] data, byte[] key);
}
