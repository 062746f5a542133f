using System.Text.Json;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The text of a named top-level field of a JSON document (a definition's type name), or null.
/// </summary>
internal static class InstanceHolder2256
{
    public static string exmg(string json, string field, JsonDocumentOptions options)
    {
        using JsonDocument document = JsonDocument.Parse(json, options);
        return document.RootElement.TryGetProperty(field, out JsonElement value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;
    }
}
