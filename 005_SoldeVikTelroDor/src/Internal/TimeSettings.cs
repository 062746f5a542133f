/*
 * Holds the options RegistryTimestamp converts with: whether to use UTC or local time, and how
 * many seconds one stored unit covers. Default uses UTC and 600 seconds.
 */
namespace SoldeVik.TelroDor.Internal;

using System;

internal sealed class TimeSettings
{
    public static TimeSettings Default = new(true, 600);

    private bool enabled;
    public const int DefaultInterval = 600;
    private readonly int interval;

    public bool IsEnabled
    {
        get => this.enabled;
        private set => this.enabled = value;
    }

    public int Interval
    {
        get => this.interval;
    }

    /// <summary>
    /// Always UTC, even when IsEnabled is false.
    /// </summary>
    public readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public TimeSettings(bool isUtc, int intervalLengthInSeconds)
    {
        this.IsEnabled = isUtc;
        this.interval = intervalLengthInSeconds;
    }
}
