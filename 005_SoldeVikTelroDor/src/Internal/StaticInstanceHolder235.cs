using License = ObriNo.Licensing.Core.License;
using System;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder235
{
    public static TimeSpan cqns(License license) => license._DaysLeft;
}
