/*
 * Splits data into key-length blocks, reads each as a number in reversed byte order, raises it to
 * a fixed exponent modulo the key, and joins the trimmed results.
 */
namespace SoldeVik.TelroDor.Internal
{
	internal static class ByteCodec
	{
		internal static byte[] Transform(byte[] data, byte[] key)
		{
			if (data == null)
			{
				throw StaticInstanceHolder220.cqmo(StringResourceDecoder.Decrypt("", 61615));
			}
			SecretGenerator exponent = ToNumber(new byte[] { 1, 0, 1 }, false);
			SecretGenerator modulus = ToNumber(key, false);
			int blockSize = key.Length;
			System.Collections.Generic.List<byte> result = StaticInstanceHolder222.cqms();
			// Only whole blocks are taken: 300 bytes with a 128-byte key gives two blocks and
			// skips the last 44 bytes.
			for (int index = 0; index < data.Length / blockSize; index++)
			{
				byte[] block = new byte[blockSize];
				StaticInstanceHolder223.cqmu(data, index * blockSize, block, 0, blockSize);
				byte[] transformed = TransformBlock(block, exponent, modulus);
				StaticInstanceHolder225.cqmy(result, transformed);
			}
			return StaticInstanceHolder226.cqna(result);
		}

		private static byte[] TransformBlock(byte[] block, SecretGenerator exponent, SecretGenerator modulus)
		{
			// The in-place reversal changes only the fresh block array, not the caller's data.
			SecretGenerator value = ToNumber(block, true);
			SecretGenerator power = StaticInstanceHolder227.cqnc(value, exponent, modulus);
			byte[] bytes = StaticInstanceHolder228.cqne(power);
			// Four leading bytes are dropped, or five when the first byte is zero.
			int offset = 4;
			if (bytes[0] == 0)
			{
				offset++;
			}
			int length = bytes.Length - offset;
			byte[] output = new byte[length];
			StaticInstanceHolder223.cqmu(bytes, offset, output, 0, output.Length);
			return output;
		}

		private static SecretGenerator ToNumber(byte[] bytes, bool reverse)
		{
			if (reverse)
			{
				System.Array.Reverse<byte>(bytes);
			}
			return StaticInstanceHolder229.cqng(bytes);
		}
	}
}
