/*
 * Lets the holder of a view model signal a change without owning the event. The constructor
 * creates a ChangeRelay bound to this notifier and the given IIdentified and returns it only
 * through the out parameter. Calling NotifyChanged on that relay sets IsLoading to true, which
 * raises PropertyChanged, then calls every ViewModelChanged handler in subscription order with the
 * relay as sender, and finally sets IsLoading back to false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ChangeNotifier : INotifyPropertyChanged
    {
        private bool _isLoading;
        public bool IsLoading
        {
            get => _isLoading;
            private set
            {
                _isLoading = value;
                NotifyPropertyChanged();
            }
        }
        /// <summary>
        /// A plain list backs the event so the nested relay can walk the handlers directly; the
        /// same handler added twice is kept twice and runs twice.
        /// </summary>
        private readonly List<EventHandler<ViewModelChangedEventArgs>> _viewModelChanged = new List<EventHandler<ViewModelChangedEventArgs>>();
        internal ChangeNotifier(IIdentified viewModel, out IChangeRelay relay)
        {
            relay = new ChangeRelay(this, viewModel);
        }
        public event EventHandler<ViewModelChangedEventArgs> ViewModelChanged
        {
            add => _viewModelChanged.Add(value);
            // List.Remove drops only the first matching entry, so a twice-added handler needs two
            // removals.
            remove => _viewModelChanged.Remove(value);
        }
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public interface IChangeRelay
        {
            void NotifyChanged();
        }

        internal class ChangeRelay : IChangeRelay
        {
            private readonly ChangeNotifier _notifier;
            private readonly IIdentified _viewModel;

            public ChangeRelay(ChangeNotifier notifier, IIdentified viewModel)
            {
                _notifier = notifier;
                _viewModel = viewModel;
            }

            public void NotifyChanged()
            {
                _notifier.IsLoading = true;
                // Handlers must not subscribe or unsubscribe during this loop, because enumerating
                // a List that changes underneath throws InvalidOperationException.
                foreach (var _attachedEvent in _notifier._viewModelChanged)
                {
                    // Each handler gets its own event-args instance, all carrying the view model
                    // captured at construction.
                    _attachedEvent(this, new ViewModelChangedEventArgs(_viewModel));
                }
                _notifier.IsLoading = false;
            }
        }

        public class ViewModelChangedEventArgs : EventArgs
        {
            public readonly IIdentified ViewModel;
            internal ViewModelChangedEventArgs(IIdentified viewModel)
            {
                ViewModel = viewModel;
            }
        }
    }
}
