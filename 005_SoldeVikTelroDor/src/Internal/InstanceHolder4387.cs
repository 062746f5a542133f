using System.Windows;
using System.Windows.Media;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder4387
{
    public static DependencyObject csrc(DependencyObject parent, int index) => VisualTreeHelper.GetChild(parent, index);
}
