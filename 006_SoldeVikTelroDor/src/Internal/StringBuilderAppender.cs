using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal static class StringBuilderAppender
    {
        public static StringBuilder nhd(StringBuilder builder, char value) => builder.Append(value);
    }
}
