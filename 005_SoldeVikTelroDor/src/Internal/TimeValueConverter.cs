using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads a feature's time value as the UTC time a GPX point holds: a date without offset is taken in the export's time zone.
/// </summary>
internal static class TimeValueConverter
{
    public static DateTime? Convert(GpxFeatureExporter exporter, object value) => value switch
    {
        DateTimeOffset offset => offset.UtcDateTime,
        DateTime dateTime when dateTime.Kind == DateTimeKind.Utc => dateTime,
        DateTime dateTime => TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), exporter._options.TimeZone ?? TimeZoneInfo.Local),
        _ => null,
    };
}
