using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal static class StringBuilderFactory2
    {
        public static StringBuilder nml() => new StringBuilder();
    }
}
