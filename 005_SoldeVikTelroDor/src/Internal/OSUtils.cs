using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// What the system offers the part: whether the Excel program is installed (registered for automation).
    /// </summary>
    internal static class OSUtils
    {
        public static bool IsExcelInstalled() => OperatingSystem.IsWindows() && Type.GetTypeFromProgID("Excel.Application") != null;
    }
}
