using System.Linq;
using ArcGIS.Desktop.Core.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Throws when a geoprocessing tool failed, with the tool's error messages.
/// </summary>
internal static class FieldResultHandler
{
    public static void ThrowIfFailed(IGPResult result, string toolName)

    {

        if (result is null || !result.IsFailed)

            return;

        string messages = string.Join(System.Environment.NewLine, result.Messages.Where(m => m.Type == GPMessageType.Error).Select(m => m.Text));

        throw new GPException(string.IsNullOrEmpty(messages) ? toolName : string.Concat(toolName, ": ", messages));

    }
}
