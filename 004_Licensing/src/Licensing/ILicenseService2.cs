/*
 * Declares the license service contract: license data, product key material, an identifier, and
 * payload encryption, decryption, signature and hash calls. Each method carries a KeyId attribute
 * numbered 0 to 8 in declaration order.
 */
namespace Licensing
{
    public interface ILicenseService2
    {
        [KeyId(0)]
        byte[] GetLicenseData();

        [KeyId(1)]
        KeyMaterial GetProduct(string productName);

        [KeyId(2)]
        string GetIdentifier();

        [KeyId(3)]
        byte[] EncryptPayload(string name, byte[] key, byte[] data);

        /// <summary>
        /// Unlike the other payload methods, this one returns an IValueReader rather than a byte
        /// array.
        /// </summary>
        [KeyId(4)]
        IValueReader CreateRequest(string name, byte[] key, byte[] data);

        [KeyId(5)]
        byte[] DecryptData(byte[] key, byte[] data);

        [KeyId(6)]
        byte[] EncryptData(byte[] key, byte[] data);

        [KeyId(7)]
        byte[] VerifySignature(string name, byte[] key, byte[] data);

        [KeyId(8)]
        byte[] ComputeHash(string name, byte[] key, byte[] data);
    }
}
