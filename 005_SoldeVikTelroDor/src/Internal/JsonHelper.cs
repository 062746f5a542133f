/*
 * Converts between objects and JSON text in two independent ways: DataContractJsonSerializer
 * round-trips typed objects through UTF-8 bytes in a memory stream, while System.Text.Json's
 * JsonDocument reads untyped payloads, either fetching one top-level property or recursively
 * building expando objects, lists and primitives. The helpers keep no shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;

namespace SoldeVik.TelroDor.Internal;

internal static class JsonHelper
{
    public static string ToJsonString<T>(this T? value, DataContractJsonSerializerSettings settings = null) where T : class
    {
        // Without caller settings, type information is never emitted, and FromJson uses the same
        // default, so the two stay symmetric.
        settings ??= new DataContractJsonSerializerSettings()
        {
            EmitTypeInformation = EmitTypeInformation.Never
        };

        using MemoryStream stream = new();
        DataContractJsonSerializer serializer = new(typeof(T), settings);
        serializer.WriteObject(stream, value);
        // The serializer writes UTF-8 to the stream, so the whole buffer is decoded with the same
        // encoding.
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    public static T? FromJson<T>(string json, DataContractJsonSerializerSettings? settings = null) where T : class
    {
        // Empty or whitespace-only input gives null instead of a parse exception.
        if (string.IsNullOrWhiteSpace(json))
            return default(T);

        settings ??= new DataContractJsonSerializerSettings()
        {
            EmitTypeInformation = EmitTypeInformation.Never
        };

        var bytes = Encoding.UTF8.GetBytes(json);
        using var stream = new MemoryStream(bytes);
        DataContractJsonSerializer serializer = new(typeof(T), settings);
        // A deserialized value that isn't a T becomes null through the as cast.
        return serializer.ReadObject(stream) as T;
    }


    public static string ExtractOrSelf(string value)
    {
        try { return Regex.Replace(value, "", ""); }
        catch (Exception) { return value; }
    }

    /// <summary>
    /// Gets a property value from the given JSON payload.
    /// </summary>
    public static string? GetJsonProperty(string payload, string propertyName, JsonDocumentOptions options = default)
    {
        using var doc = JsonDocument.Parse(payload, options);
        // Only root-level properties are searched; GetString returns null for a JSON null and
        // throws for numbers, objects or other non-string kinds.
        if (doc.RootElement.TryGetProperty(propertyName, out JsonElement property))
            return property.GetString();
        return null;
    }

    /// <summary>
    /// Reads a JSON text as an object whose members are read by name at run time (objects as expando objects, arrays as lists).
    /// </summary>
    public static object Deserialize(string json)
    {
        using var doc = JsonDocument.Parse(json);
        // The document is disposed on return, so ToObject hands back only strings, numbers,
        // booleans, expandos and lists, never JsonElements.
        return ToObject(doc.RootElement);
    }

    private static object ToObject(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                // A repeated property name overwrites the earlier value through the dictionary
                // indexer.
                IDictionary<string, object> result = new System.Dynamic.ExpandoObject();
                foreach (JsonProperty property in element.EnumerateObject())
                    result[property.Name] = ToObject(property.Value);
                return result;
            case JsonValueKind.Array:
                return element.EnumerateArray().Select(ToObject).ToList();
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
                // Whole numbers that fit a long stay long, so 42 gives 42L, while 1.5 or 1e30
                // become double.
                return element.TryGetInt64(out long number) ? number : element.GetDouble();
            case JsonValueKind.True:
            case JsonValueKind.False:
                return element.GetBoolean();
            default:
                return null;
        }
    }
}
