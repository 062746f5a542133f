using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the fields a GPX export takes its attributes from.
/// </summary>
internal static class OptionsFieldMap
{
    public static IReadOnlyDictionary<GPXAttributeTypes, string> Get(GpxExportOptions options) => options.AttributeNames;
}
