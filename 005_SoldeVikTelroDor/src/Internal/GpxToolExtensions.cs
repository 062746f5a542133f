using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Conversions the GPX export tool makes between its parameter values, the exporter's options and the statistics.
    /// </summary>
    internal static class GpxToolExtensions
    {
        // The offset of a time zone from UTC as the time zone parameter keys it ("+02:00", "-05:30").
        public static string GetUtcOffsetString(this TimeZoneInfo zone)
        {
            TimeSpan offset = zone.BaseUtcOffset;
            return (offset < TimeSpan.Zero ? "-" : "+") + offset.ToString(@"hh\:mm");
        }

        // The GPX feature type written for the chosen GPX object type.
        public static GpxFeatureType ToGpxFeatureType(this GpxObjectType objectType) => objectType switch
        {
            GpxObjectType.ROUTE => GpxFeatureType.Route,
            GpxObjectType.TRACK => GpxFeatureType.Track,
            _ => GpxFeatureType.WayPoint,
        };

        // The chosen attributes, as the statistics record them.
        public static string ToStatisticsString(this IReadOnlyDictionary<GPXAttributeTypes, string> attributes) =>
            string.Join(",", attributes.Keys.Select(key => key.ToString()));
    }
}
