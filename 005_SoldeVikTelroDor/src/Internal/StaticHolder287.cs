using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The visual parent of a cell's content presenter.
/// </summary>
internal static class StaticHolder287
{
    public static DependencyObject cwts(ContentPresenter presenter) => VisualTreeHelper.GetParent(presenter);
}
