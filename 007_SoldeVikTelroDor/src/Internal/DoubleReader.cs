using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DoubleReader
{
    public static double Read(ref DateTime time) => time.ToOADate();

    public static double eqk(ref DateTime time) => time.ToOADate();
}
