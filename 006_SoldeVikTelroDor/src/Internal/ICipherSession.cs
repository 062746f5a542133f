namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A session of the native licensing engine: encrypts licence payloads under a credential and opens them for reading.
    /// </summary>
    internal interface ICipherSession
    {
        [StatusCode(0)]
        byte[] Encrypt(byte[] key, byte[] data, string id);

        [StatusCode(1)]
        IValueReader OpenStream(byte[] key, byte[] data, string id);
    }
}
