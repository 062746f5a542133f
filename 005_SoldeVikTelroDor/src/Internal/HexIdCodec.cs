/*
 * Converts an int to and from text made of two hex groups joined by a dash, and exposes two values
 * read through helper calls.
 */
using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal;
internal static class HexIdCodec
{
    public static int ActiveCode
    {
        get
        {
            // The code lookup runs between two calls to the same helper, each given a decoded
            // resource string.
            StaticInstanceHolder090.cqco(StringResourceDecoder.Decrypt("", 59103));
            int code = StaticInstanceHolder091.cqcq(CacheAccess.atal);
            StaticInstanceHolder090.cqco(StringResourceDecoder.Decrypt("", 63525));
            return code;
        }
    }

    public static string ActiveLabel
    {
        get
        {
            return StaticInstanceHolder092.cqcs(StaticInstanceHolder072.cqbe());
        }
    }

    public static string IntToHexId(int value)
    {
        byte[] bytes = StaticInstanceHolder093.cqcu(value);
        // Bytes go in from index 3 down to 0, so the text reverses the array's order.
        return StaticInstanceHolder094.cqcw("{0:X2}{1:X2}-{2:X2}{3:X2}", new object[] { bytes[3], bytes[2], bytes[1], bytes[0] });
    }

    public static int HexIdToInt(string hexId)
    {
        string[] parts = StaticInstanceHolder095.cqcy(hexId, '-', StringSplitOptions.None);
        // The first group becomes the high 16 bits: "0001-00FF" gives 1 << 16 | 255 = 65791.
        return (StaticInstanceHolder096.cqda(parts[0], NumberStyles.AllowHexSpecifier) << 16) | StaticInstanceHolder096.cqda(parts[1], NumberStyles.AllowHexSpecifier);
    }
}
