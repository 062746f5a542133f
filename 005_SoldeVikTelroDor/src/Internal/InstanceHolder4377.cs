using System.Windows;
using System.Windows.Media;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder4377
{
    public static int csra(DependencyObject parent) => VisualTreeHelper.GetChildrenCount(parent);
}
