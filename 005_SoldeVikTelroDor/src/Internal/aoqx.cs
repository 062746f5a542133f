using SoldeVik.TelroDor.Core.Properties;

namespace SoldeVik.TelroDor.Internal;

internal static class aoqx
{
    public static string fdhm() => Resources.ResourceStore.GetString("CultureTextConverter_SecondCulture", Resources.Culture);
}
