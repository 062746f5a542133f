/*
 * Stores DateTimes in current-user registry values as a DWORD count of intervals since 1 January
 * 1970, and reads, writes and deletes them under one process-wide lock. TimeSettings picks whether
 * that start and the conversion use UTC or local time, and how many seconds one interval spans. A
 * value must be read with the same settings it was written with.
 */
namespace SoldeVik.TelroDor.Internal;

using Microsoft.Win32;
using System;
using System.Globalization;

internal sealed class RegistryTimestamp
{
    private static readonly object syncRoot = new();

    public static DateTime? ReadTimestamp(string keyPath, string valueName, TimeSettings profile)
    {
        lock (syncRoot)
        {
            var regKey = Registry.CurrentUser.OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
            try
            {
                if (regKey is not null)
                {
                    // The TryParse result is discarded, so a missing or non-numeric value yields
                    // zero intervals and thus the 1970 start, not null.
                    Int32.TryParse(Convert.ToString(regKey.GetValue(valueName), CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out int seconds);
                    return new DateTime?(FromIntervalCount(seconds, profile));
                }
            }
            finally
            {
                regKey?.Dispose();
            }

            return null;
        }
    }

    public static void WriteTimestamp(string keyPath, string valueName, DateTime dateTime, TimeSettings profile)
    {
        lock (syncRoot)
        {
            var regKey = Registry.CurrentUser.OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
            try
            {
                if (regKey is null) return;

                regKey.SetValue(valueName, ToIntervalCount(dateTime, profile), RegistryValueKind.DWord);
            }
            finally
            {
                regKey?.Dispose();
            }
        }
    }

    public static void DeleteTimestamp(string keyPath, string valueName)
    {
        try
        {
            lock (syncRoot)
            {
                var regKey = Registry.CurrentUser.OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                try
                {
                    if (regKey is not null)
                    {
                        // Passing false makes a missing value a no-op instead of an error.
                        regKey.DeleteValue(valueName, false);
                    }
                }
                finally
                {
                    regKey?.Dispose();
                }
            }
        }
        catch
        {
            // Like deleting the value, this method would ideally be effectless; best to ignore potential issues
        }
    }

    private static int ToIntervalCount(DateTime dateTime, TimeSettings timeProfile)
    {
        DateTime startTime = (timeProfile.IsEnabled ? new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc) : new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local));
        var diff = (timeProfile.IsEnabled ? dateTime.ToUniversalTime() : dateTime.ToLocalTime()) - startTime;
        // The cast applies before the division, so seconds are truncated and then integer-divided:
        // with Interval 600, 01:05:00 on 1 January 1970 is 3900 seconds, stored as 6, and reads
        // back as 01:00:00. An Interval of zero throws DivideByZeroException.
        return (int)diff.TotalSeconds / timeProfile.Interval;
    }

    private static DateTime FromIntervalCount(int seconds, TimeSettings timeProfile)
    {
        DateTime startTime = (timeProfile.IsEnabled ? new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc) : new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local));
        // Multiplies back by Interval, so the result always falls on an interval boundary.
        return startTime.AddSeconds(seconds * timeProfile.Interval);
    }
}
