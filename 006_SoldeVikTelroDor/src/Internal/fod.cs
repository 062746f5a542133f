using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class fod
    {
        public static List<Tuple<ISerializable, int, double>> xxo() => new List<Tuple<ISerializable, int, double>>();
    }
}
