using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Hands out the resource manager of the data converters' resources.
/// </summary>
internal static class andr
{
    public static ResourceManager faha() => global::SoldeVik.TelroDor.Tools.DataConverters.Resources.ResourceManager;
}
