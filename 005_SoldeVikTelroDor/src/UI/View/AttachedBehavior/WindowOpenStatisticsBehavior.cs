/*
 * Records window statistics under the key held in Name: an Open count when the window's Loaded
 * event fires, and an OpenTime entry queued after ContentRendered. Both handlers are subscribed on
 * attach and removed on detach. Name is a dependency property, so it can be set by binding.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    #region WindowOpenStatisticsBehavior

    public class WindowOpenStatisticsBehavior : BaseElementBehavior<Window>
    {
        #region Dependency properties

        /// <summary>
        /// Its value is read at the moment each statistic is recorded, not captured at attach.
        /// </summary>
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register(nameof(Name), typeof(string), typeof(WindowOpenStatisticsBehavior));

        public string Name
        {
            get => (string)GetValue(NameProperty);
            set => SetValue(NameProperty, value);
        }

        #endregion

        #region Overrides

        protected override void OnCustomAttach()
        {
            // Without an associated window there is nothing to subscribe to, and detach checks the
            // same way.
            if (AssociatedObject == null)
                return;
            AssociatedObject.Loaded += WindowLoadedHandler;
            AssociatedObject.ContentRendered += ContentRenderedHandler;
        }

        protected override void OnCustomDetach()
        {
            if (AssociatedObject == null)
                return;
            AssociatedObject.Loaded -= WindowLoadedHandler;
            AssociatedObject.ContentRendered -= ContentRenderedHandler;
        }

        #endregion

        #region Events handlers

        private void WindowLoadedHandler(object sender, RoutedEventArgs args)
        {
            StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.Open);
        }

        private void ContentRenderedHandler(object sender, EventArgs args)
        {
            // ContextIdle is a lower priority than rendering and input, so the OpenTime entry is
            // recorded only after that pending work has been processed.
            Dispatcher?.BeginInvoke(DispatcherPriority.ContextIdle,
                                    new Action(() => StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.OpenTime)));
        }

        #endregion
    }

    #endregion
}
