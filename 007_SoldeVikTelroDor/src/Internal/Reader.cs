using System.Numerics;

namespace SoldeVik.TelroDor.Internal;

internal static class Reader
{
    public static BigInteger Invoke(byte[] bytes) => new BigInteger(bytes);

    public static NativeHandle enm(ActivationContext store, byte[] data) => store.ReadRecord(data);
}
