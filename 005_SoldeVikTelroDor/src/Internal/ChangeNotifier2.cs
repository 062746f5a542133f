using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Raises a parameter's PropertyChanged for the named property.
/// </summary>
internal static class ChangeNotifier2
{
    public static void RaisePropertyChanged(IToolParameter parameter, string propertyName) => parameter.ForcePropertyChanged(propertyName);

    public static void evbz(IToolParameter parameter, string propertyName) => parameter.ForcePropertyChanged(propertyName);

    public static void Notify(IToolParameter parameter, string propertyName) => parameter.ForcePropertyChanged(propertyName);
}
