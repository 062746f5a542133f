using System.Globalization;
using System.Resources;

namespace SoldeVik.TelroDor.Internal
{
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager => resourceMan ??= new ResourceManager(typeof(Resources).FullName, typeof(Resources).Assembly);

        internal static CultureInfo Culture { get; set; }

        internal static string CML_List_Separator => ResourceManager.GetString(nameof(CML_List_Separator), Culture);

        internal static string CMLFolder_Folder => ResourceManager.GetString(nameof(CMLFolder_Folder), Culture);
    }
}
