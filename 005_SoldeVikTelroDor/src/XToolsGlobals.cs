/*
 * Holds product name constants and the version numbers used in registry key paths.
 */
namespace SoldeVik.TelroDor;

internal sealed class XToolsGlobals
{
    public const string ProName = "XTools Pro";

    public const string BaseName = "XTools";

    public const string AgpName = "TelroDor";

    public static class VersionInfo
    {
        public const int Major = 25;

        public const int Minor = 1;

        /// <summary>
        /// Built from the constants above: "25.1".
        /// </summary>
        public static readonly string Version = $"{Major}.{Minor}";
    }
}
