/*
 * Wraps a key byte array and passes it along with the data to ProvidersTraditionalCrypto.Instance,
 * so Encode and Decode always use the same stored key.
 */
namespace ObriNo.Licensing.Core
{
    /// <summary>
    /// Defines a compatible key for encrypting/decrypting with a symmetrical algorithm.
    /// </summary>
    public class CompKey
    {
        private byte[] _key;

        /// <summary>
        /// Initializes a new instance of class <see cref="CompKey"/>
        /// </summary>
        /// <param name="key"></param>
        public CompKey(byte[] key)
        {
            // Stores the caller's array by reference, so later changes to that array change the
            // key used by Encode and Decode.
            this._key = key;
        }

        /// <summary>
        /// Gets the key
        /// </summary>
        public byte[] Key
        {
            // Returns the stored array itself, not a copy.
            get { return _key; }
        }


        /// <summary>
        /// Encodes the specified data
        /// </summary>
        /// <param name="data">The data to encode</param>
        /// <returns></returns>
        public byte[] Encode(byte[] data)
        {
            return ProvidersTraditionalCrypto.Instance.Encrypt(data, this._key);
        }

        /// <summary>
        /// Decodes the specified data
        /// </summary>
        /// <param name="data">The data to decode</param>
        /// <returns></returns>
        public byte[] Decode(byte[] data)
        {
            return ProvidersTraditionalCrypto.Instance.Decrypt(data, this._key);
        }
    }
}
