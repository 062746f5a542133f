using System.Collections.Generic;
using ArcGIS.Core.Data.PluginDatastore;

namespace SoldeVik.TelroDor.Internal;

internal static class EmptyCursorSource
{
    public static int FromFields(IReadOnlyList<PluginField> fields) => fields.Count;
}
