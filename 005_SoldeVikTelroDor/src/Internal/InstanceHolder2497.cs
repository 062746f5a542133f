using System.ComponentModel;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Creates the arguments of a PropertyChanged event.
/// </summary>
internal static class InstanceHolder2497
{
    public static PropertyChangedEventArgs CreateEventArgs(string propertyName) => new PropertyChangedEventArgs(propertyName);
}
