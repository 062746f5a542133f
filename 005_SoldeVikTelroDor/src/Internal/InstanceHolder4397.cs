using System.Windows;
using System.Windows.Media;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder4397
{
    public static DependencyObject csre(DependencyObject child) => VisualTreeHelper.GetParent(child);
}
