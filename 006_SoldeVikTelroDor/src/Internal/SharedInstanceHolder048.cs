using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder048
    {
        public static int tio(StringBuilder builder) => builder.Length;
    }
}
