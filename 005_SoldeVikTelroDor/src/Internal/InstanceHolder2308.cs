using SoldeVik.TelroDor.UI.Tools.FindMultipartFeatures;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates Find multipart's options page that groups its check boxes and part count field.
/// </summary>
internal static class InstanceHolder2308
{
    public static FindMultipartOptionsViewModel CreateGroup(string title, ParameterPageViewModel[] controls) => new FindMultipartOptionsViewModel(title, controls);
}
