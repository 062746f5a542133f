using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder0428
{
    public static object diew(ref DependencyPropertyChangedEventArgs e) => e.NewValue;
}
