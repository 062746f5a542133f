using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder084
    {
        public static Guid tlk(AppInfo info) => info.Id;
    }
}
