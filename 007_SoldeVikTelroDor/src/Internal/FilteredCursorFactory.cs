using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.PluginDatastore;
using SoldeVik.TelroDor.Plugin;

namespace SoldeVik.TelroDor.Internal;

internal static class FilteredCursorFactory
{
    public static PluginCursorTemplate Create(Dataset dataset, GpxFeatureType featureType, QueryFilter queryFilter, IReadOnlyList<PluginField> fields) =>
        new GpxPluginCursorTemplate(dataset, featureType, queryFilter, fields);
}
