using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The control whose template holds a content presenter (a data grid cell's).
/// </summary>
internal static class StaticHolder288
{
    public static DependencyObject cwtu(ContentPresenter presenter) => presenter.TemplatedParent;
}
