using System;

namespace SoldeVik.TelroDor.Internal;

internal static class DoubleReader
{
    public static double Read(ref DateTime time) => time.ToOADate();

}
