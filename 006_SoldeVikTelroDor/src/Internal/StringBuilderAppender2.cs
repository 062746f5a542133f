using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal static class StringBuilderAppender2
    {
        public static StringBuilder nhf(StringBuilder builder, string value) => builder.Append(value);
    }
}
