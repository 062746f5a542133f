using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX point's time.
/// </summary>
internal static class PointTimeSetter
{
    public static void SetTime(GpxPointBase point, DateTime? time) => point.Time = time;
}
