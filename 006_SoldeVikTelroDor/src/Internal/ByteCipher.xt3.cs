/*
 * Cuts the input into blocks as long as the key, passes each block to a helper together with a
 * number built from a fixed three-byte value and one built from the key, and joins the returned
 * bytes in order; TransformBlock and ToNumber cover the per-block number conversion and trimming.
 */
using System;
using System.Collections.Generic;
namespace SoldeVik.TelroDor.Internal
{
	 internal static class ByteCipher
	 {
		  internal static byte[] ApplyKeyStream(byte[] data, byte[] key)
		  {
				if (data == null)
				{
					 throw ExceptionFactory.nye(StringDecoder.Decode("", 59692));
				}
				HexKeyProbe exponent = SingletonHolder2292.sha(new byte[]
				{
					 1,
					 0,
					 1
				}, false);
				HexKeyProbe modulus = SingletonHolder2292.sha(key, false);
				int blockSize = key.Length;
				List<byte> output = SingletonHolder2302.shc();
				int blockIndex = 0;
				// Integer division drops any tail: 300 data bytes with a 128-byte key give two
				// blocks and leave 44 bytes unprocessed, and an empty key throws
				// DivideByZeroException.
				while (blockIndex < data.Length / blockSize)
				{
					 byte[] block = new byte[blockSize];
					 SingletonHolder2312.she(data, blockIndex * blockSize, block, 0, blockSize);
					 byte[] transformed = SingletonHolder2322.shg(block, exponent, modulus);
					 SingletonHolder2332.shi(output, transformed);
					 blockIndex++;
				}
				return SingletonHolder2342.shk(output);
		  }

		  internal static byte[] TransformBlock(byte[] block, HexKeyProbe exponent, HexKeyProbe modulus)
		  {
				HexKeyProbe value = SingletonHolder2292.sha(block, true);
				HexKeyProbe result = SingletonHolder2352.shm(value, exponent, modulus);
				byte[] bytes = SingletonHolder2362.sho(result);
				// Skips four leading bytes, plus one more when the first is zero, so a 129-byte
				// result starting with 0 yields a 124-byte payload; a result shorter than the
				// offset gives a negative length and throws.
				int offset = 4;
				if (bytes[0] == 0)
				{
					 offset++;
				}
				byte[] payload = new byte[bytes.Length - offset];
				SingletonHolder2312.she(bytes, offset, payload, 0, payload.Length);
				return payload;
		  }

		  internal static HexKeyProbe ToNumber(byte[] bytes, bool reverse)
		  {
				if (reverse)
				{
					 // Array.Reverse works in place, so the caller's array is changed.
					 Array.Reverse(bytes);
				}
				return SingletonHolder2372.shq(bytes);
		  }

		  private static Random random = SingletonHolder2382.shs();
	 }
}
