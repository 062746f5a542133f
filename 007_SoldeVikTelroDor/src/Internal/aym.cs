using System;

namespace SoldeVik.TelroDor.Internal;

internal static class aym
{
    public static string gwq(ref DateTime date, string format) => date.ToString(format);
}
