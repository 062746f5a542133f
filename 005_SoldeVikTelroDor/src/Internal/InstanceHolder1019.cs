using System.Linq;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Puts a tool view model's pages in its window, the first one current.
/// </summary>
internal static class InstanceHolder1019
{
    public static void SetPages(ToolViewModel viewModel, ParameterPageViewModel[] pages)
    {
        foreach (var page in pages)
            viewModel.Pages.Add(page);
        viewModel.CurrentPage = viewModel.Pages.FirstOrDefault();
    }
}
