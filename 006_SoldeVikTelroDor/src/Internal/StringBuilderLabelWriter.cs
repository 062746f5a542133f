using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    internal static class StringBuilderLabelWriter
    {
        public static StringBuilder nhh(StringBuilder builder, string label, object value) => builder.Append(label).Append(value);
    }
}
