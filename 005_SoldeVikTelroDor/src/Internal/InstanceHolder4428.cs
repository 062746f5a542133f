using System.Text;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Adds a message line to a page's messages.
/// </summary>
internal static class InstanceHolder4428
{
    public static void AppendLine(StringBuilder builder, string text) => builder.AppendLine(text);
}
