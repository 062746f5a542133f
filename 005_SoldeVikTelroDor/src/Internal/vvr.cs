using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message for an existing field of another type (its type is the argument) (looked up by its resource name in the part's UI resources).
/// </summary>
internal static class vvr
{
    public static string drrk() => Resources.ResourceManager.GetString("ValidationFieldTypeMismatch", Resources.Culture);
}
