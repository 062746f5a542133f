using System;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Listens to the statistics a page's control reports.
/// </summary>
internal static class InstanceHolder3518
{
    public static void Subscribe(ControlViewModelBase control, EventHandler<StatEventArgs> handler) => control.StatisticsPropertyChanged += handler;
}
