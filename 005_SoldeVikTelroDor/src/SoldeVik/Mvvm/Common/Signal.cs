/*
 * Signal lets a view model tell listeners to refresh without passing any value. The internal
 * constructor hands its raising side back through the out parameter as an IHandler. Calling
 * Generate on that handler sets IsGenerated to true, calls each Generated subscriber in the order
 * it was added with the owning view model, and then sets IsGenerated back to false.
 * PropertyChanged fires for IsGenerated at both of these changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SoldeVik.TelroDor;

namespace SoldeVik.Mvvm.Common
{
    /// <summary>
    ///     Signal does not carry any value and simply notifies the receivers to update their data if necessary.
    /// </summary>
    public sealed class Signal : INotifyPropertyChanged
    {
	    /// <summary>
	    /// Subscribers are kept in a plain list, so a handler added twice runs twice, and one
	    /// removal drops only one of its copies.
	    /// </summary>
	    private readonly List<EventHandler<SignalRaisedEventArgs>> generated = new List<EventHandler<SignalRaisedEventArgs>>();

	    private bool isGenerated;
	    private PropertyChangedEventHandler propertyChanged;

	    internal Signal(ObservableViewModel viewModel, out IHandler handler)
	    {
		    handler = new SignalHandler(this, viewModel);
	    }

	    public event EventHandler<SignalRaisedEventArgs> Generated
	    {
		    add => generated.Add(value);
		    remove => generated.Remove(value);
	    }

	    public event PropertyChangedEventHandler PropertyChanged
	    {
		    add => propertyChanged += value;
		    remove => propertyChanged -= value;
	    }

	    public bool IsGenerated
	    {
		    get => isGenerated;
		    private set
		    {
			    isGenerated = value;
			    OnPropertyChanged();
		    }
	    }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            if (propertyChanged != null)
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public class SignalRaisedEventArgs : EventArgs
        {
	        public readonly ObservableViewModel ViewModel;

	        internal SignalRaisedEventArgs(ObservableViewModel viewModel)
	        {
		        ViewModel = viewModel;
	        }
        }

        public interface IHandler
        {
	        void Generate();
        }

        internal class SignalHandler : IHandler
        {
	        private readonly Signal signal;
	        private readonly ObservableViewModel viewModel;

	        public SignalHandler(Signal signal, ObservableViewModel viewModel)
	        {
		        this.signal = signal;
		        this.viewModel = viewModel;
	        }

	        public void Generate()
	        {
		        signal.IsGenerated = true;

                // The sender passed to subscribers is the SignalHandler, not the Signal itself.
                foreach (EventHandler<SignalRaisedEventArgs> handler in signal.generated)
                    handler(this, new SignalRaisedEventArgs(viewModel));

                signal.IsGenerated = false;
	        }
        }
    }
}
