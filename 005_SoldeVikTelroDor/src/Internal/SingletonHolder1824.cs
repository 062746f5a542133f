using ArcGIS.Core.Geometry;
using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Releases a codec.
/// </summary>
internal static class SingletonHolder1824
{
    public static void Release(IDisposable codec) => codec.Dispose();
    public static void feys(IDisposable codec) => codec.Dispose();
}
