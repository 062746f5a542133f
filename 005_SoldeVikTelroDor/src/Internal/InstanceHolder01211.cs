using SoldeVik.TelroDor.UI.Dialogs;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The title of the error messages.
/// </summary>
internal static class InstanceHolder01211
{
    public static string GetErrorTitle() => Strings.ErrorTitle;
}
