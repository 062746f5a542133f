using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder049
    {
        public static char tiq(StringBuilder builder, int index) => builder[index];
    }
}
