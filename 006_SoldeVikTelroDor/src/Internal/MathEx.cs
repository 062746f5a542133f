using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class MathEx
    {
        public static double Min(List<double> values) => values.Min();
    }
}
