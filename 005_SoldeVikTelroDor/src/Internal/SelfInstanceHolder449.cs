using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Raises a parameter description's PropertyChanged.
/// </summary>
internal static class SelfInstanceHolder449
{
    public static void RaisePropertyChanged(ParameterDescription description, string propertyName) => description.OnPropertyChanged(propertyName);
}
