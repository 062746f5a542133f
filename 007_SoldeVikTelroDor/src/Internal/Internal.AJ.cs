/*
 * ByteCipher splits the input into blocks as long as the modulus array. It turns each block, with
 * its bytes reversed, into a big integer and combines it through Combiner with a fixed exponent
 * and the modulus. A fixed header is cut from each result, and the remaining pieces are joined in
 * order. A null input throws.
 */
using System;
using System.Collections.Generic;
using KeyProbe = System.Numerics.BigInteger;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ByteCipher
    {
        internal static byte[] Decrypt(byte[] input, byte[] modulus)
        {
            if (input == null)
            {
                throw ExceptionFactory.Invoke(StringDecryptor.DecryptString("いↁ改ₙ⁽味ごⰽⴾ㈾〸㸺Ⰻਾൾ౾ຼू⌾䐺", 58648));
            }
            // The exponent and the modulus are read in their given byte order, while each block is
            // reversed before it is read.
            KeyProbe exponent = CreateKey(new byte[]
            {
                1,
                0,
                1
            }, false);
            KeyProbe key = CreateKey(modulus, false);
            int blockSize = modulus.Length;
            List<byte> output = ReaderFactory.Invoke();
            // The block count uses integer division, so a trailing partial block is skipped: 300
            // input bytes with a 128-byte modulus gives 2 blocks, and the last 44 bytes are
            // ignored.
            for (int index = 0; index < input.Length / blockSize; index++)
            {
                byte[] block = new byte[blockSize];
                BlockCopier.Invoke(input, index * blockSize, block, 0, blockSize);
                StreamFlusher.Invoke(output, UnpadBlock(block, exponent, key));
            }
            return Serializer.Invoke(output);
        }
        private static byte[] UnpadBlock(byte[] block, KeyProbe exponent, KeyProbe modulus)
        {
            KeyProbe value = CreateKey(block, true);
            // Four header bytes are skipped, and one more when the first byte is zero: a 20-byte
            // result starting with 0 leaves 15 bytes.
            int offset = 4;
            KeyProbe result = Combiner.Invoke(value, exponent, modulus);
            byte[] bytes = BufferFactory.Invoke(result);
            bool leadingZero = bytes[0] == 0;
            if (leadingZero)
            {
                offset++;
            }
            int length = bytes.Length - offset;
            byte[] output = new byte[length];
            BlockCopier.Invoke(bytes, offset, output, 0, output.Length);
            return output;
        }
        private static KeyProbe CreateKey(byte[] bytes, bool reverse)
        {
            if (reverse)
            {
                // Array.Reverse changes the array in place; blocks are fresh copies, so the
                // caller's input keeps its order.
                Array.Reverse<byte>(bytes);
            }
            KeyProbe key = Reader.Invoke(bytes);
            return key;
        }

        private static Random random = RandomProvider.Invoke();
    }
}
