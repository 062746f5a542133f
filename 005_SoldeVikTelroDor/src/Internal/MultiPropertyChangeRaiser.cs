using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Raises a view model's change of each property named.
/// </summary>
internal static class MultiPropertyChangeRaiser
{
    public static void cuqc(BaseViewModel viewModel, string[] propertyNames)
    {
        foreach (var name in propertyNames)
            viewModel.OnPropertyChanged(name);
    }
}
