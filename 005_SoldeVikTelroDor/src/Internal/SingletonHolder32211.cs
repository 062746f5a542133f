using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The format of the customize option's error message, looked up by its name in the part's UI resources.
/// </summary>
internal static class SingletonHolder32211
{
    public static string GetErrorFormat() => Resources.CustomizeErrorFormat;
}
