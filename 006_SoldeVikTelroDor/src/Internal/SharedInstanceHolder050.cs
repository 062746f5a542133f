using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder050
    {
        public static Process tiu(bool interactive, string arguments) => LicenseChecker2.CreateManagerProcess(interactive, arguments);
    }
}
