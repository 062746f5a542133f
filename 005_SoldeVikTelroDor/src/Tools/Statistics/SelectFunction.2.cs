using System;

// ReSharper disable CheckNamespace
namespace SoldeVik.TelroDor.Tools.Statistics;

internal sealed class ByDataRangeSelectFunction(DateTime startDateTime, DateTime endDateTime)
    : SelectFunction<Statistic>
{
    private readonly DateTime _startDateTime = startDateTime;
    private readonly DateTime _endDateTime = endDateTime;

    internal override bool IsCorrect(Statistic statistics) =>
        !(statistics.Date < _startDateTime) &&
        !(statistics.Date > _endDateTime);
}

internal sealed class ByVersionSelectFunction(string version) : SelectFunction<Statistic>
{
    private readonly string _version = version;

    internal override bool IsCorrect(Statistic statistics)
    {
        var product = statistics.Product;

        return string.Equals(
            $"{product.VersionMajor}.{product.VersionMinor}.{product.VersionService}.{product.VersionBuild}",
            _version,
            StringComparison.OrdinalIgnoreCase);
    }
}
