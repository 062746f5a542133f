using System.ComponentModel;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Calls a PropertyChanged handler.
/// </summary>
internal static class InstanceHolder2507
{
    public static void Invoke(PropertyChangedEventHandler handler, object sender, PropertyChangedEventArgs e) => handler(sender, e);
}
