/*
 * Base view model for a page that owns nested sub-page view models and combines their output.
 * Sub-pages registered through AddSubPage are kept in ControlViewModels: their statistics events
 * are re-raised from this instance, and their ErrorsChanged events make this instance announce new
 * Error and Warning values. SaveToHistory and Dispose walk the same list, so a sub-page that was
 * never added is neither saved nor disposed here. Error and Warning join the message texts from
 * Messages, one per line, and Warning stays empty while ShowWarnings is false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public abstract class ControlViewModelBase : BaseValidationViewModel, IStatisticsViewModel, IDisposable, IHistoryViewModel
    {
        public virtual event EventHandler<StatEventArgs> StatisticsPropertyChanged;

        public void InvokeStatisticsPropertyChanged(StatisticsPropertyType propertyType, object propertyValue)
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a null reference.
            var handler = StatisticsPropertyChanged;
            if (handler == null) return;
            handler(this, new StatEventArgs
            {
                PropertyType = propertyType,
                PropertyValue = propertyValue
            });
        }

        public virtual void InitializeStatistics()
        { }

        private bool _showWarnings = true;
        protected List<ControlViewModelBase> ControlViewModels { get; } = new List<ControlViewModelBase>();

        protected ControlViewModelBase() : base()
        {
        }

        /// <summary>
        /// Sub-pages are saved one at a time in the order they were added, each awaited before the
        /// next starts, so an exception from one stops the rest.
        /// </summary>
        public virtual async Task SaveToHistory()
        {
            foreach (var controlViewModel in ControlViewModels)
            {
                await controlViewModel.SaveToHistory();
            }
        }

        public bool ShowWarnings
        {
            get => _showWarnings;
            set
            {
                if (SetProperty(ref _showWarnings, value))
                {
                    OnShowWarningsChanged();
                    OnPropertyChanged(nameof(Error));
                }
            }
        }

        protected virtual void OnShowWarningsChanged()
        {
        }

        public virtual string Error
        {
            get
            {
                return string.Join(Environment.NewLine, Messages.GetErrors().Select(x => x.Message));
            }
        }

        public virtual string Warning
        {
            get
            {
                if (!ShowWarnings) return string.Empty;
                return string.Join(Environment.NewLine, Messages.GetWarnings().Select(w => w.Message));
            }
        }

        protected void SetMessages(string propertyName, IMessageLog validationResult, bool notifyMessagesChanged = true)
        {
            Messages.SetMessages(propertyName, validationResult);

            OnPropertyChanged(() => Warning);
            OnPropertyChanged(() => Error);
        }

        protected void AddSubPage(ControlViewModelBase subPage)
        {
            // A null sub-page is ignored; adding the same sub-page twice subscribes both handlers
            // twice, so its events are forwarded twice.
            if (subPage == null) return;
            ControlViewModels.Add(subPage);
            subPage.StatisticsPropertyChanged += SubPage_StatisticsPropertyChanged;
            subPage.ErrorsChanged += SubPage_ErrorsChanged;
        }

        private void SubPage_StatisticsPropertyChanged(object sender, StatEventArgs e)
        {
            InvokeStatisticsPropertyChanged(e.PropertyType, e.PropertyValue);
        }

        private void SubPage_ErrorsChanged(object sender, DataErrorsChangedEventArgs e)
        {
            OnPropertyChanged(() => Error);
            OnPropertyChanged(() => Warning);
        }

        protected bool IsDisposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return here, so sub-pages are unsubscribed and disposed at most once.
            if (IsDisposed) return;

            if (disposing)
            {
                // Handlers are detached before each sub-page is disposed so that this page stops
                // reacting to it, but the list itself is not cleared.
                foreach (var vm in ControlViewModels)
                {
                    vm.ErrorsChanged -= SubPage_ErrorsChanged;
                    vm.StatisticsPropertyChanged -= SubPage_StatisticsPropertyChanged;
                    vm.Dispose();
                }
            }

            IsDisposed = true;
        }
    }
}
