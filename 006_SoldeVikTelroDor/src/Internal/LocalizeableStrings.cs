using System.Globalization;
using System.Resources;

namespace SoldeVik.TelroDor.Internal
{
    internal static class LocalizeableStrings
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager => resourceMan ??= new AbsentResourceManager(typeof(LocalizeableStrings).FullName, typeof(LocalizeableStrings).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string XElementMustNotBeNull_Error => ResourceManager.GetString(nameof(XElementMustNotBeNull_Error), Culture);
    }
}
