using System;
using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder052
    {
        public static void tiy(LicenseChecker2 checker, Process process, Action<bool> callback, int expectedCode) => checker.WatchProcess(process, callback, expectedCode);
    }
}
