using System;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Scrolling of the wizard's page list.
    /// </summary>
    internal static class ScrollViewerExtensions
    {
        /// <summary>
        /// Scrolls to the vertical offset, then calls the action given.
        /// </summary>
        public static void PerformVerticalOffsetChange(this ScrollViewer scrollViewer, double offset, Action completed)
        {
            scrollViewer.ScrollToVerticalOffset(offset);
            scrollViewer.UpdateLayout();
            completed?.Invoke();
        }
    }
}
