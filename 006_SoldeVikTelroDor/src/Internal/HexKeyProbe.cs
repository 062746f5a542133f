using System;
using System.Numerics;

#pragma warning disable 1591

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class HexKeyProbe
    {
        // The number's value (non-negative); the arithmetic the callers use is in the proxies.
        internal BigInteger Value;

        // The digits of the radixes a number is read and written in.
        internal const string Digits = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        public HexKeyProbe() : this(BigInteger.Zero)
        {
        }

        internal HexKeyProbe(BigInteger value)
        {
            Value = value;
        }

        public override string ToString() => Value.ToString();

        public static void GenerateKey(int count)
        {
            Random random = SingletonHolder3072.sna(1);
            byte[] buffer = new byte[64];
            HexKeyProbe publicExponent = SingletonHolder3082.snc(StringDecoder.Decode("", 59029), 16);
            HexKeyProbe privateExponent = SingletonHolder3082.snc(StringDecoder.Decode("", 57963), 16);
            HexKeyProbe modulus = SingletonHolder3082.snc(StringDecoder.Decode("", 60997), 16);

            SingletonHolder1992.ser(StringJoiner.Concat(StringDecoder.Decode("", 58687), SingletonHolder3092.sne(publicExponent, 10)));
            SingletonHolder1992.ser(StringJoiner.Concat(StringDecoder.Decode("", 60258), SingletonHolder3092.sne(privateExponent, 10)));
            SingletonHolder1992.ser(QuoteWrapper.nmj(StringDecoder.Decode("", 59790), SingletonHolder3092.sne(modulus, 10), StringDecoder.Decode("", 62434)));

            for (int attempt = 0; attempt < count; attempt++)
            {
                int length = 0;
                while (length == 0)
                {
                    length = (int)(SingletonHolder2902.sls(random) * 65d);
                }

                bool hasNonZero = false;
                while (!hasNonZero)
                {
                    for (int i = 0; i < 64; i++)
                    {
                        if (i < length)
                        {
                            buffer[i] = (byte)(SingletonHolder2902.sls(random) * 256d);
                        }
                        else
                        {
                            buffer[i] = 0;
                        }
                        if (buffer[i] != 0)
                        {
                            hasNonZero = true;
                        }
                    }
                }

                while (buffer[0] == 0)
                {
                    buffer[0] = (byte)(SingletonHolder2902.sls(random) * 256d);
                }

                SingletonHolder3102.sng(StringJoiner.Concat(StringDecoder.Decode("", 58105), IntRefReader.ngh(ref attempt)));

                HexKeyProbe message = SingletonHolder3062.smy(buffer, length);
                HexKeyProbe encrypted = SingletonHolder2352.shm(message, publicExponent, modulus);
                HexKeyProbe decrypted = SingletonHolder2352.shm(encrypted, privateExponent, modulus);

                if (SingletonHolder2952.smc(decrypted, message))
                {
                    SingletonHolder1992.ser(StringJoiner.Concat(StringDecoder.Decode("", 62581), IntRefReader.ngh(ref attempt)));
                    string messageText = message == null ? null : StringBuilderToString.nhj(message);
                    SingletonHolder1992.ser(StringJoiner.Concat(messageText, StringDecoder.Decode("", 62434)));
                    return;
                }

                SingletonHolder1992.ser(StringDecoder.Decode("", 59523));
            }
        }

        public static void CollectSamples(int count)
        {
            Random random = SingletonHolder2382.shs();

            for (int attempt = 0; attempt < count; attempt++)
            {
                int bitCount = 0;
                while (bitCount == 0)
                {
                    bitCount = (int)(SingletonHolder2902.sls(random) * 1024d);
                }

                SingletonHolder3102.sng(StringJoiner.Concat(StringDecoder.Decode("", 60378), IntRefReader.ngh(ref attempt)));

                HexKeyProbe sample = SingletonHolder2592.sji();
                SingletonHolder2912.slu(sample, bitCount, random);
                HexKeyProbe root = SingletonHolder2982.smi(sample);
                HexKeyProbe product = SingletonHolder2622.sjo(
                    SingletonHolder2632.sjq(root, SingletonHolder2612.sjm(1)),
                    SingletonHolder2632.sjq(root, SingletonHolder2612.sjm(1)));

                if (SingletonHolder3132.snm(product, sample))
                {
                    SingletonHolder1992.ser(StringJoiner.Concat(StringDecoder.Decode("", 57733), IntRefReader.ngh(ref attempt)));
                    string sampleText = sample == null ? null : StringBuilderToString.nhj(sample);
                    SingletonHolder1992.ser(StringJoiner.Concat(sampleText, StringDecoder.Decode("", 59496)));
                    return;
                }

                SingletonHolder1992.ser(StringDecoder.Decode("", 63689));
            }
        }
    }
}

#pragma warning restore 1591
