/*
 * Two filters for Statistic records: one passes records whose DateUTC falls within a start-end
 * range, the other passes records whose product version, printed as Major.Minor.Build.Revision,
 * equals a given string ignoring case.
 */
using System;

// ReSharper disable CheckNamespace
namespace SoldeVik.TelroDor.Tools.Statistics;

internal sealed class ByDataRangeSelectFunction(DateTime startDateTime, DateTime endDateTime)
    : SelectFunction<Statistic>
{
    private readonly DateTime _startDateTime = startDateTime;
    private readonly DateTime _endDateTime = endDateTime;

    /// <summary>
    /// Both bounds are inclusive, so a DateUTC equal to the start or the end passes.
    /// </summary>
    internal override bool IsCorrect(Statistic statistics) =>
        !(statistics.DateUTC < _startDateTime) &&
        !(statistics.DateUTC > _endDateTime);
}

internal sealed class ByVersionSelectFunction(string version) : SelectFunction<Statistic>
{
    private readonly string _version = version;

    internal override bool IsCorrect(Statistic statistics)
    {
        var product = statistics.Product;

        return string.Equals(
            $"{product.MajorVersion}.{product.MinorVersion}.{product.Build}.{product.Revision}",
            _version,
            StringComparison.OrdinalIgnoreCase);
    }
}
