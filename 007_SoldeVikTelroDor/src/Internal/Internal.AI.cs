/*
 * EncryptedBlob holds a text and a byte array that are set once in the constructor and cannot be
 * changed afterwards. Its other members pass the instance through helper delegates, together with
 * the shared StoreContext.Handle or LicenseContext.Session, to get an expiry date, a label, or
 * bytes and strings taken from an input. Decode and ReadString first build a KeyState from the
 * input and then read bytes from that state. Current returns the static field.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal class EncryptedBlob
    {
        private string text;
        private byte[] data;
        private static EncryptedBlob current;
        public string Text
        {
            get
            {
                return this.text;
            }
            private set
            {
                this.text = value;
            }
        }
        public byte[] Data
        {
            get
            {
                return this.data;
            }
            private set
            {
                this.data = value;
            }
        }
        public EncryptedBlob(string text, byte[] data)
        {
            Text = text;
            Data = data;
        }
        public DateTime? ExpiryDate
        {
            get
            {
                // result starts out null and only gets a value if the resolver call returns
                // normally.
                DateTime? result = default(DateTime?), empty;
                try
                {
                    result = new DateTime?(DateResolver.Invoke(StoreContext.Handle, IdentityProvider.Invoke(this)));
                }
                catch
                {
                    // Any exception raised while resolving the date gives null instead of reaching
                    // the caller.
                    empty = default(DateTime?);
                    result = empty;
                }
                return result;
            }
        }
        public string Label
        {
            get
            {
                string result = default(string);
                result = StringBuilderFinisher.Invoke(StateAccessor.Invoke(this));
                return result;
            }
        }
        internal byte[] Unwrap(byte[] input)
        {
            // Unwrap passes the same four arguments that Decode passes to KeyWrapper, but it
            // returns the decryptor's bytes directly.
            byte[] result = Decryptor.Invoke(LicenseContext.Session, ProviderHelper.Invoke(this), input, IdentityProvider.Invoke(this));
            return result;
        }
        public byte[] Decode(byte[] input)
        {
            KeyState state = KeyWrapper.Invoke(LicenseContext.Session, ProviderHelper.Invoke(this), input, IdentityProvider.Invoke(this));
            // The number of bytes Decode returns is whatever Hasher gives for this state.
            byte[] result = BlockTransformer.Invoke(state, Hasher.Invoke(state));
            return result;
        }
        public string ReadString(byte[] input)
        {
            KeyState state = KeyWrapper.Invoke(LicenseContext.Session, ProviderHelper.Invoke(this), input, IdentityProvider.Invoke(this));
            // A four-byte prefix is read first and turned into a count from offset 0, and then
            // that many bytes are read for the string, so the second read depends on the first.
            byte[] buffer = BlockTransformer.Invoke(state, 4);
            int length = LengthCalculator.Invoke(buffer, 0);
            buffer = BlockTransformer.Invoke(state, length);
            string result = StringResolver.Invoke(HostInfo.Invoke(), buffer);
            return result;
        }
        public static EncryptedBlob Current
        {
            get
            {
                EncryptedBlob result = EncryptedBlob.current;
                return result;
            }
        }
    }
}
