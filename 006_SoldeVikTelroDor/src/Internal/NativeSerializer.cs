/*
 * Wraps one Codec opened for a channel and uses it to set options, run on byte buffers, and fill
 * typed objects from its output. Execute lets DataException through unchanged and wraps any other
 * failure with code -1. Deserialize returns null when the codec gives no bytes or the requested
 * type isn't IFlagSerializable.
 */
using System;
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class NativeSerializer
    {
        /// <summary>
        /// All defined codes are negative.
        /// </summary>
        public enum StatusCode : int
        {
            Cancelled = -1,
            Timeout = -2,
            Overflow = -3,
            Invalid = -4
        }

        private readonly Codec codec;

        public NativeSerializer(Channel pt)
        {
            codec = SingletonHolder5194.Create((int)pt);
        }

        public void SetOptions(Codec.HandleCallback b)
        {
            SingletonHolder5204.xwy(codec, ExportFormat.Settings, b);
        }

        public int Execute(byte[] b, ExportFormat pp, Codec.CodecContext v)
        {
            try
            {
                return SingletonHolder5214.xxa(codec, b, pp, v);
            }
            catch (DataException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw SingletonHolder5224.xxc(-1, ex);
            }
        }

        public ISerializable? Deserialize(Type b, ExportFormat k, bool p, Codec.CodecContext cancel)
        {
            byte[] array = SingletonHolder5234.xxe(codec, k, cancel);
            if (array == null)
            {
                return null;
            }
            // A fresh instance of b is created, and the result cast below needs that type to
            // implement ISerializable as well.
            if (SharedInstanceHolder025.CreateInstance(b) is not IFlagSerializable serializable)
            {
                return null;
            }
            // The reader is disposed in the finally block even if filling the object throws.
            System.IO.BinaryReader binaryReader = SingletonHolder4082.suu(ByteUtil.ToStream(array));
            try
            {
                fnz.xxg(serializable, binaryReader, p);
            }
            finally
            {
                if (binaryReader != null)
                {
                    ((IDisposable)binaryReader).Dispose();
                }
            }
            return (ISerializable)serializable;
        }

        public void Release()
        {
            CodecRegistry.Release(codec);
        }
    }
}
