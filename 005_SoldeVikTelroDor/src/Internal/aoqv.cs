using SoldeVik.TelroDor.Core.Properties;

namespace SoldeVik.TelroDor.Internal;

internal static class aoqv
{
    public static string fdhi() => Resources.ResourceStore.GetString("CultureTextConverter_FirstCulture", Resources.Culture);
}
