using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2029
{
    public static object diri(ref DependencyPropertyChangedEventArgs e) => e.OldValue;
}
