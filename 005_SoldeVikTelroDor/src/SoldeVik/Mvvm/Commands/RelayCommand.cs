using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.Common;
using SoldeVik.Mvvm.Common;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.Mvvm.Commands
{
    /// <summary>
    /// Provides a convenience base class for implementing relay commands,
    /// i.e. commands that relay the respective action within some "wrapper-logic" provided by the command.
    /// </summary>
    public abstract class RelayCommand : BindableBase, IDisposable, ICommand, IRelayCommand
    {
        private readonly Expression<Func<bool>> _canExecuteExpression;
        private bool _isLocked;
        private Exception _lastFailureException;
        private List<WeakReference<INotifyPropertyChanged>> _observedObjects;

        public abstract bool CanExecute(object parameter = null);
        public abstract void Execute(object parameter = null);

        /// <summary>
        /// Creates a command that relays a parameterless <see cref="Action"/>
        /// having an optional parameterless method for computing its can-execute state.
        /// </summary>
        /// <param name="executeAction"> The respective action. </param>
        /// <param name="canExecuteFunc"> The optional can-execute function. </param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// when its lock-state transitions (see <see cref="Lock"/>).
        /// However, it does NOT automatically raise the above event when properties used
        /// in <paramref name="canExecuteFunc"/> change! In this case the client has to check and raise the event itself.
        /// </para>
        /// <para>
        /// Commands created with this method ignore the given command-parameter.
        /// </para>
        /// </remarks>
        public static ICommand Create(Action executeAction, Func<bool> canExecuteFunc = null)
        {
            if (executeAction == null)
                throw new ArgumentNullException(nameof(executeAction));

            return new RelayCommand0(executeAction, canExecuteFunc);
        }

        /// <summary>
        /// Creates a command that relays a parameterized <see cref="Action{T0}"/>
        /// having an optional parameterized method for computing its can-execute state.
        /// </summary>
        /// <param name="executeAction"> The respective action. </param>
        /// <param name="canExecuteFunc"> The optional can-execute function. </param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// when its lock-state transitions (see <see cref="Lock"/>).
        /// However, it does NOT automatically raise the above event when properties used
        /// in <paramref name="canExecuteFunc"/> change! In this case the client has to check and raise the event itself.
        /// </para>
        /// <para>
        /// Commands created with this method consume the given command-parameter
        /// and pass it into the underlying action and/or the underlying can-execute function.
        /// </para>
        /// </remarks>
        public static ICommand Create<TParameter>(Action<TParameter> executeAction, Func<TParameter, bool> canExecuteFunc = null)
        {
            if (executeAction == null)
                throw new ArgumentNullException(nameof(executeAction));

            return new RelayCommand1<TParameter>(executeAction, canExecuteFunc);
        }

        /// <summary>
        /// Creates a command that relays a parameterless <see cref="Action"/>
        /// with an observing can-execute method that queries the given Boolean property.
        /// </summary>
        /// <param name="executeAction"> The respective action. </param>
        /// <param name="canExecuteExpression"> The expression-bodied can-execute method.
        /// It must return a Boolean value and must not reference any parameters.
        /// Referenced objects that implement <see cref="INotifyPropertyChanged"/> are observed for changes.
        /// </param>
        /// <param name="disposableHost"> The host object where the underlying events will be disposed,
        /// e.g. typically the view-model of the host control. </param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// whenever an accessed property changes
        /// (via <see cref="INotifyPropertyChanged.PropertyChanged"/>)
        /// and when its lock-state transitions (see <see cref="Lock"/>).
        /// </para>
        /// <para>
        /// Commands created with this method ignore the given command-parameter.
        /// </para>
        /// </remarks>
        public static ICommand CreateObserving(Action executeAction,
            Expression<Func<bool>> canExecuteExpression,
            IDisposableHost disposableHost = null)
        {
            if (executeAction == null)
                throw new ArgumentNullException(nameof(executeAction));

            var command = new RelayCommand0(executeAction, canExecuteExpression);
            if (disposableHost != null)
                disposableHost.AddDisposable(command);

            return command;
        }

        /// <summary>
        /// Creates a command that relays a parameterless asynchronous function
        /// having an optional parameterless asynchronous method for computing its can-execute state.
        /// </summary>
        /// <param name="executeFunc"> The respective action. </param>
        /// <param name="canExecuteFunc"> The optional can-execute function. </param>
        /// <param name="isAlreadyComplete"> The initial value of the command's completion state. </param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// when its lock-state transitions (see <see cref="Lock"/>) or
        /// when its async can-execute state changes.
        /// However, it does NOT automatically raise the above event when properties used
        /// in <paramref name="canExecuteFunc"/> change! In this case the client has to check and raise the event itself.
        /// </para>
        /// <para>
        /// Commands created with this method ignore the given command-parameter.
        /// </para>
        /// </remarks>
        public static IAsyncCommand Create(Func<Task> executeFunc, Func<Task<bool>> canExecuteFunc = null, bool isAlreadyComplete = false)
        {
            if (executeFunc == null)
                throw new ArgumentNullException(nameof(executeFunc));

            return new RelayCommand0Async(executeFunc, canExecuteFunc, isAlreadyComplete);
        }

        /// <summary>
        /// Creates a command that relays a parameterized asynchronous function
        /// having an optional parameterless asynchronous method for computing its can-execute state.
        /// </summary>
        /// <param name="executeFunc"> The respective action. </param>
        /// <param name="canExecuteFunc"> The optional can-execute function. </param>
        /// <param name="parameterConverterFunc"> The optional converter of the command-parameter. </param>
        /// <param name="isAlreadyComplete"> The initial value of the command's completion state. </param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// when its lock-state transitions (see <see cref="Lock"/>) or
        /// when its async can-execute state changes.
        /// However, it does NOT automatically raise the above event when properties used
        /// in <paramref name="canExecuteFunc"/> change! In this case the client has to check and raise the event itself.
        /// </para>
        /// <para>
        /// Commands created with this method consume the given command-parameter
        /// and pass it into the underlying action.
        /// </para>
        /// </remarks>
        public static IAsyncCommand Create<TParameter>(Func<TParameter, Task> executeFunc, Func<Task<bool>> canExecuteFunc = null, Func<object, TParameter> parameterConverterFunc = null, bool isAlreadyComplete = false)
        {
            if (executeFunc == null)
                throw new ArgumentNullException(nameof(executeFunc));

            return new RelayCommand1Async<TParameter>(executeFunc, canExecuteFunc, isAlreadyComplete, parameterConverterFunc);
        }

        /// <summary>
        /// Creates a command that relays a parameterless asynchronous function
        /// having a parameterless method for computing its can-execute state, which is run in the background.
        /// </summary>
        /// <param name="executeFunc"> The respective action. </param>
        /// <param name="canExecuteFunc"> The can-execute function. </param>
        /// <param name="isAlreadyComplete"> The initial value of the command's completion state. </param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// when its lock-state transitions (see <see cref="Lock"/>) or
        /// when its async can-execute state changes.
        /// However, it does NOT automatically raise the above event when properties used
        /// in <paramref name="canExecuteFunc"/> change! In this case the client has to check and raise the event itself.
        /// </para>
        /// <para>
        /// Commands created with this method ignore the given command-parameter.
        /// </para>
        /// </remarks>
        public static IAsyncCommand Create(Func<Task> executeFunc, Func<bool> canExecuteFunc, bool isAlreadyComplete = false)
        {
            if (executeFunc == null)
                throw new ArgumentNullException(nameof(executeFunc));

            Func<Task<bool>> canExecuteFuncAsync = () => Task.Run(canExecuteFunc);

            return new RelayCommand0Async(executeFunc, canExecuteFuncAsync, isAlreadyComplete);
        }

        /// <summary>
        /// Creates a command that relays a parameterized asynchronous function
        /// having a parameterless method for computing its can-execute state, which is run in the background.
        /// </summary>
        /// <param name="executeFunc"> The respective action. </param>
        /// <param name="canExecuteFunc"> The can-execute function. </param>
        /// <param name="parameterConverterFunc"> The optional converter of the command-parameter. </param>
        /// <param name="isAlreadyComplete"> The initial value of the command's completion state. </param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// when its lock-state transitions (see <see cref="Lock"/>) or
        /// when its async can-execute state changes.
        /// However, it does NOT automatically raise the above event when properties used
        /// in <paramref name="canExecuteFunc"/> change! In this case the client has to check and raise the event itself.
        /// </para>
        /// <para>
        /// Commands created with this method consume the given command-parameter
        /// and pass it into the underlying action.
        /// </para>
        /// </remarks>
        public static IAsyncCommand Create<TParameter>(Func<TParameter, Task> executeFunc, Func<bool> canExecuteFunc, Func<object, TParameter> parameterConverterFunc = null, bool isAlreadyComplete = false)
        {
            if (executeFunc == null)
                throw new ArgumentNullException(nameof(executeFunc));

            Func<Task<bool>> canExecuteFuncAsync = () => Task.Run(canExecuteFunc);

            return new RelayCommand1Async<TParameter>(executeFunc, canExecuteFuncAsync, isAlreadyComplete, parameterConverterFunc);
        }

        /// <summary>
        /// Creates a command that relays a parameterless asynchronous function
        /// with an observing can-execute method that queries the given Boolean property.
        /// </summary>
        /// <param name="executeFunc"> The respective action. </param>
        /// <param name="canExecuteExpression"> The expression-bodied can-execute function.
        /// It must return a Boolean value and must not reference any parameters.
        /// Referenced objects that implement <see cref="INotifyPropertyChanged"/> are observed for changes.
        /// </param>
        /// <param name="disposableHost"> The host object where the underlying events will be disposed,
        /// e.g. typically the view-model of the host control. </param>
        /// <param name="isAlreadyComplete"> The initial value of the command's completion state. </param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// whenever an accessed property changes
        /// (via <see cref="INotifyPropertyChanged.PropertyChanged"/>)
        /// and when its lock-state transitions (see <see cref="Lock"/>).
        /// </para>
        /// <para>
        /// Commands created with this method ignore the given command-parameter.
        /// </para>
        /// </remarks>
        public static IAsyncCommand CreateObserving(Func<Task> executeFunc,
            Expression<Func<bool>> canExecuteExpression,
            IDisposableHost disposableHost = null,
            bool isAlreadyComplete = false)
        {
            if (executeFunc == null)
                throw new ArgumentNullException(nameof(executeFunc));

            var command = new RelayCommand0Async(executeFunc, canExecuteExpression, isAlreadyComplete);
            if (disposableHost != null)
                disposableHost.AddDisposable(command);

            return command;
        }

        /// <summary>
        /// Creates a command that relays a parameterized asynchronous function
        /// with an observing can-execute method that queries the given Boolean property.
        /// </summary>
        /// <param name="executeFunc"> The respective action. </param>
        /// <param name="canExecuteExpression"> The expression-bodied can-execute function.
        /// It must return a Boolean value and must not reference any parameters.
        /// Referenced objects that implement <see cref="INotifyPropertyChanged"/> are observed for changes.
        /// </param>
        /// <param name="parameterConverterFunc"> The optional converter of the command-parameter. </param>
        /// <param name="disposableHost"> The host object where the underlying events will be disposed,
        /// e.g. typically the view-model of the host control. </param>
        /// <param name="isAlreadyComplete"> The initial value of the command's completion state. </param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// whenever an accessed property changes
        /// (via <see cref="INotifyPropertyChanged.PropertyChanged"/>)
        /// and when its lock-state transitions (see <see cref="Lock"/>).
        /// </para>
        /// <para>
        /// Commands created with this method consume the given command-parameter
        /// and pass it into the underlying action.
        /// </para>
        /// </remarks>
        public static IAsyncCommand CreateObserving<TParameter>(Func<TParameter, Task> executeFunc, Expression<Func<bool>> canExecuteExpression, Func<object, TParameter> parameterConverterFunc = null, IDisposableHost disposableHost = null, bool isAlreadyComplete = false)
        {
            if (executeFunc == null)
                throw new ArgumentNullException(nameof(executeFunc));

            var command = new RelayCommand1Async<TParameter>(executeFunc, canExecuteExpression, isAlreadyComplete, parameterConverterFunc);
            if (disposableHost != null)
                disposableHost.AddDisposable(command);

            return command;
        }

        /// <summary>
        /// Creates a command that relays a parameterless asynchronous function
        /// having a parameterless asynchronous method for computing its can-execute state
        /// and supporting cancellation.
        /// </summary>
        /// <param name="executeFunc"> The respective action. </param>
        /// <param name="canExecuteFunc"> The can-execute function. </param>
        /// <param name="isAlreadyComplete"> The initial value of the command's completion state. </param>
        /// <param name="timeout">The time after which the underlying action's cancellation token gets auto-cancelled.</param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// when its lock-state transitions (see <see cref="Lock"/>) or
        /// when its async can-execute state changes.
        /// However, it does NOT automatically raise the above event when properties used
        /// in <paramref name="canExecuteFunc"/> change! In this case the client has to check and raise the event itself.
        /// </para>
        /// <para>
        /// Commands created with this method ignore the given command-parameter.
        /// </para>
        /// </remarks>
        public static IAsyncCancellableCommand Create(Func<CancellationToken, Task> executeFunc, Func<Task<bool>> canExecuteFunc, TimeSpan timeout = default, bool isAlreadyComplete = false)
        {
            if (executeFunc == null)
                throw new ArgumentNullException(nameof(executeFunc));

            return new RelayCancellableCommand0Async(executeFunc, canExecuteFunc, isAlreadyComplete, timeout);
        }

        /// <summary>
        /// Creates a command that relays a parameterized asynchronous function
        /// having a parameterless asynchronous method for computing its can-execute state
        /// and supporting cancellation.
        /// </summary>
        /// <param name="executeFunc"> The respective action. </param>
        /// <param name="canExecuteFunc"> The can-execute function. </param>
        /// <param name="parameterConverterFunc"> The optional converter of the command-parameter. </param>
        /// <param name="isAlreadyComplete"> The initial value of the command's completion state. </param>
        /// <param name="timeout">The time after which the underlying action's cancellation token gets auto-cancelled.</param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// when its lock-state transitions (see <see cref="Lock"/>) or
        /// when its async can-execute state changes.
        /// However, it does NOT automatically raise the above event when properties used
        /// in <paramref name="canExecuteFunc"/> change! In this case the client has to check and raise the event itself.
        /// </para>
        /// <para>
        /// Commands created with this method consume the given command-parameter
        /// and pass it into the underlying action.
        /// </para>
        /// </remarks>
        public static IAsyncCancellableCommand Create<TParameter>(Func<TParameter, CancellationToken, Task> executeFunc, Func<Task<bool>> canExecuteFunc, TimeSpan timeout = default, Func<object, TParameter> parameterConverterFunc = null, bool isAlreadyComplete = false)
        {
            if (executeFunc == null)
                throw new ArgumentNullException(nameof(executeFunc));

            return new RelayCancellableCommand1Async<TParameter>(executeFunc, canExecuteFunc, isAlreadyComplete, timeout, parameterConverterFunc);
        }

        /// <summary>
        /// Creates a command that relays a parameterless asynchronous function
        /// having a parameterless method for computing its can-execute state, which is run in the background,
        /// and supporting cancellation.
        /// </summary>
        /// <param name="executeFunc"> The respective action. </param>
        /// <param name="canExecuteFunc"> The can-execute function. </param>
        /// <param name="isAlreadyComplete"> The initial value of the command's completion state. </param>
        /// <param name="timeout">The time after which the underlying action's cancellation token gets auto-cancelled.</param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// when its lock-state transitions (see <see cref="Lock"/>) or
        /// when its async can-execute state changes.
        /// However, it does NOT automatically raise the above event when properties used
        /// in <paramref name="canExecuteFunc"/> change! In this case the client has to check and raise the event itself.
        /// </para>
        /// <para>
        /// Commands created with this method ignore the given command-parameter.
        /// </para>
        /// </remarks>
        public static IAsyncCancellableCommand Create(Func<CancellationToken, Task> executeFunc, Func<bool> canExecuteFunc, TimeSpan timeout = default, bool isAlreadyComplete = false)
        {
            if (executeFunc == null)
                throw new ArgumentNullException(nameof(executeFunc));

            Func<Task<bool>> canExecuteFuncAsync = () => Task.Run(canExecuteFunc);

            return new RelayCancellableCommand0Async(executeFunc, canExecuteFuncAsync, isAlreadyComplete, timeout);
        }

        /// <summary>
        /// Creates a command that relays a parameterized asynchronous function
        /// having a parameterless method for computing its can-execute state, which is run in the background,
        /// and supporting cancellation.
        /// </summary>
        /// <param name="executeFunc"> The respective action. </param>
        /// <param name="canExecuteFunc"> The can-execute function. </param>
        /// <param name="parameterConverterFunc"> The optional converter of the command-parameter. </param>
        /// <param name="isAlreadyComplete"> The initial value of the command's completion state. </param>
        /// <param name="timeout">The time after which the underlying action's cancellation token gets auto-cancelled.</param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// when its lock-state transitions (see <see cref="Lock"/>) or
        /// when its async can-execute state changes.
        /// However, it does NOT automatically raise the above event when properties used
        /// in <paramref name="canExecuteFunc"/> change! In this case the client has to check and raise the event itself.
        /// </para>
        /// <para>
        /// Commands created with this method consume the given command-parameter
        /// and pass it into the underlying action.
        /// </para>
        /// </remarks>
        public static IAsyncCancellableCommand Create<TParameter>(Func<TParameter, CancellationToken, Task> executeFunc, Func<bool> canExecuteFunc, TimeSpan timeout = default, Func<object, TParameter> parameterConverterFunc = null, bool isAlreadyComplete = false)
        {
            if (executeFunc == null)
                throw new ArgumentNullException(nameof(executeFunc));

            Func<Task<bool>> canExecuteFuncAsync = () => Task.Run(canExecuteFunc);

            return new RelayCancellableCommand1Async<TParameter>(executeFunc, canExecuteFuncAsync, isAlreadyComplete, timeout, parameterConverterFunc);
        }

        /// <summary>
        /// Creates a command that relays a parameterless asynchronous function
        /// with an observing can-execute method that queries the given Boolean property
        /// and supporting cancellation.
        /// </summary>
        /// <param name="executeFunc"> The respective action. </param>
        /// <param name="canExecuteExpression"> The expression-bodied can-execute function.
        /// It must return a Boolean value and must not reference any parameters.
        /// Referenced objects that implement <see cref="INotifyPropertyChanged"/> are observed for changes.
        /// </param>
        /// <param name="disposableHost"> The host object where the underlying events will be disposed,
        /// e.g. typically the view-model of the host control. </param>
        /// <param name="isAlreadyComplete"> The initial value of the command's completion state. </param>
        /// <param name="timeout">The time after which the underlying action's cancellation token gets auto-cancelled.</param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// whenever an accessed property changes
        /// (via <see cref="INotifyPropertyChanged.PropertyChanged"/>)
        /// and when its lock-state transitions (see <see cref="Lock"/>).
        /// </para>
        /// <para>
        /// Commands created with this method ignore the given command-parameter.
        /// </para>
        /// </remarks>
        public static IAsyncCancellableCommand CreateObserving(Func<CancellationToken, Task> executeFunc,
            Expression<Func<bool>> canExecuteExpression,
            TimeSpan timeout = default,
            bool isAlreadyComplete = false,
            IDisposableHost disposableHost = null)
        {
            if (executeFunc == null)
                throw new ArgumentNullException(nameof(executeFunc));

            var command = new RelayCancellableCommand0Async(executeFunc, canExecuteExpression, isAlreadyComplete, timeout);
            if (disposableHost != null)
                disposableHost.AddDisposable(command);

            return command;
        }

        /// <summary>
        /// Creates a command that relays a parameterized asynchronous function
        /// with an observing can-execute method that queries the given Boolean property
        /// and supporting cancellation.
        /// </summary>
        /// <param name="executeFunc"> The respective action. </param>
        /// <param name="canExecuteExpression"> The expression-bodied can-execute function.
        /// It must return a Boolean value and must not reference any parameters.
        /// Referenced objects that implement <see cref="INotifyPropertyChanged"/> are observed for changes.
        /// </param>
        /// <param name="parameterConverterFunc"> The optional converter of the command-parameter. </param>
        /// <param name="disposableHost"> The host object where the underlying events will be disposed,
        /// e.g. typically the view-model of the host control. </param>
        /// <param name="isAlreadyComplete"> The initial value of the command's completion state. </param>
        /// <param name="timeout">The time after which the underlying action's cancellation token gets auto-cancelled.</param>
        /// <remarks>
        /// <para>
        /// The returned command automatically raises the
        /// <see cref="ICommand.CanExecuteChanged"/> event
        /// whenever an accessed property changes
        /// (via <see cref="INotifyPropertyChanged.PropertyChanged"/>)
        /// and when its lock-state transitions (see <see cref="Lock"/>).
        /// </para>
        /// <para>
        /// Commands created with this method consume the given command-parameter
        /// and pass it into the underlying action.
        /// </para>
        /// </remarks>
        public static IAsyncCancellableCommand CreateObserving<TParameter>(Func<TParameter, CancellationToken, Task> executeFunc,
            Expression<Func<bool>> canExecuteExpression,
            TimeSpan timeout = default,
            Func<object, TParameter> parameterConverterFunc = null,
            bool isAlreadyComplete = false,
            IDisposableHost disposableHost = null)
        {
            if (executeFunc == null)
                throw new ArgumentNullException(nameof(executeFunc));

            var command = new RelayCancellableCommand1Async<TParameter>(executeFunc, canExecuteExpression, isAlreadyComplete, timeout, parameterConverterFunc);
            if (disposableHost != null)
                disposableHost.AddDisposable(command);

            return command;
        }

        private RelayCommand() { }
        private RelayCommand(Expression<Func<bool>> canExecuteExpression)
        {
            this._canExecuteExpression = canExecuteExpression;
            RegisterPropertyChangeWatchers();
        }

        private void RegisterPropertyChangeWatchers()
        {
            if (_canExecuteExpression == null)
                return;

            _observedObjects = ExpressionHelper.ExtractObservedObjects(_canExecuteExpression)
                .OfType<INotifyPropertyChanged>()
                .Distinct()
                .Select(o => o.AsWeakRef())
                .ToList();
            foreach (var observedObject in _observedObjects)
                if (observedObject.TryGetTarget(out var target))
                    target.PropertyChanged += Target_PropertyChanged;
        }

        private void DisposePropertyChangeWatchers()
        {
            foreach (var observedObject in _observedObjects)
                if (observedObject.TryGetTarget(out var target))
                    target.PropertyChanged -= Target_PropertyChanged;
        }

        private void Target_PropertyChanged(object sender, PropertyChangedEventArgs e) => RefreshState();

        private void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler == null)
                return;

            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Call this to tell the command to refresh its <see cref="CanExecute"/>
        /// state causing the control (button, menu item, etc) linked to the command to refresh its visual enabled
        /// state within the UI.
        /// This method is automatically called when one of the observed properties of the can-execute expression changes.
        /// </summary>
        public virtual void RefreshState() => this.RaiseCanExecuteChanged();

        /// <summary>
        /// Disables the command temporarily until the returned object is disposed.
        /// <para/>
        /// Use as follows:
        /// <code>
        /// using (command.Lock())
        /// {
        ///     // code goes here
        /// }
        /// </code>
        /// </summary>
        public IDisposable Lock() => new Disposable(this);

        /// <summary>
        /// Indicates that this command is currently disabled temporarily
        /// via the <see cref="Lock"/> method.
        /// </summary>
        public bool IsLocked
        {
            get { return _isLocked; }
            set
            {
                _isLocked = value;
                RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Indicates that this command has previously attempted an execution
        /// that has failed with an exception.
        /// </summary>
        public bool IsFailed
        {
            get { return LastFailureException != null; }
        }
        /// <summary>
        /// Exception that led to the failure of the last execution.
        /// </summary>
        public Exception LastFailureException
        {
            get { return _lastFailureException; }
            protected set
            {
                SetProperty(ref _lastFailureException, value);
                OnPropertyChanged(() => IsFailed);
            }
        }

        /// <summary>
        /// Event that gets raised when the enabled-state of the command changes.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        void IDisposable.Dispose() => this.DisposePropertyChangeWatchers();

        internal class RelayCommand0Async : RelayCommand, IAsyncCommand
        {
            private static readonly Func<Task<bool>> _trueAsyncCanExecuteFunc = () => Task.FromResult(true);

            private readonly Func<Task> _executeFunc;
            private readonly Func<Task<bool>> _canExecuteFunc;
            private bool _isExecuting;
            private bool _isCanExecuteChecking;
            private bool _isComplete;
            private bool _isCanExecuteRecheckRequested;
            private bool _isExecuteWaiting;
            private object _executeWaitingParameter;
            private bool _canExecuteCalculated;
            private bool _isCanExecuteCalculated;

            /// <summary>
            /// Indicates whether the underlying asynchronous action is executing at the moment.
            /// </summary>
            public bool IsExecuting { get => _isExecuting; protected set => SetProperty(ref _isExecuting, value); }
            /// <summary>
            /// Indicates whether the underlying asynchronous action is complete.
            /// </summary>
            public bool IsComplete { get => _isComplete; protected set => SetProperty(ref _isComplete, value); }
            /// <summary>
            /// Indicates whether the underlying asynchronous action's can-execute
            /// check is in progress at the moment.
            /// </summary>
            public bool IsCanExecuteChecking
            {
                get => _isCanExecuteChecking;
                private set => SetProperty(ref _isCanExecuteChecking, value);
            }
            /// <summary>
            /// The result of the last asynchronous can-execute check.
            /// </summary>
            protected bool CanExecuteCalculated
            {
                get => _canExecuteCalculated;
                private set => _canExecuteCalculated = value;
            }
            /// <summary>
            /// Indicates whether an asynchronous can-execute check has finished at least once.
            /// </summary>
            protected bool IsCanExecuteCalculated
            {
                get => _isCanExecuteCalculated;
                private set => _isCanExecuteCalculated = value;
            }
            /// <summary>
            /// An event that gets invoked when the underlying asynchronous action starts executing.
            /// <para/>
            /// Optional.
            /// </summary>
            public event EventHandler Started;
            /// <summary>
            /// An event that gets invoked when the underlying asynchronous action completes successfully.
            /// <para/>
            /// Optional.
            /// </summary>
            public event EventHandler Complete;
            /// <summary>
            /// An event that gets invoked when the underlying asynchronous action aborts with an error.
            /// <para/>
            /// Optional.
            /// </summary>
            public event EventHandler<ChangeEventArgs> Failed;

            public RelayCommand0Async(Func<Task> executeFunc, Expression<Func<bool>> canExecuteExpression, bool isAlreadyComplete)
                : base(canExecuteExpression)
            {
                this._executeFunc = executeFunc;
                if (canExecuteExpression != null)
                {
                    var canExecuteFunc = canExecuteExpression.Compile();
                    this._canExecuteFunc = () => Task.Run(canExecuteFunc);
                }
                else
                    this._canExecuteFunc = _trueAsyncCanExecuteFunc;
                this._isComplete = isAlreadyComplete;
            }

            public RelayCommand0Async(Func<Task> executeFunc, Func<Task<bool>> canExecuteFunc, bool isAlreadyComplete)
            {
                this._executeFunc = executeFunc;
                this._canExecuteFunc = canExecuteFunc ?? _trueAsyncCanExecuteFunc;
                this._isComplete = isAlreadyComplete;
            }

            /// <summary>
            /// Called when the command starts executing.
            /// </summary>
            protected virtual void OnStarted() => Started?.Invoke(this, EventArgs.Empty);
            /// <summary>
            /// Called after the command has completed execution successfully.
            /// </summary>
            protected virtual void OnComplete()
            {
                IsComplete = true;
                Complete?.Invoke(this, EventArgs.Empty);
            }
            /// <summary>
            /// Called after the command has failed execution by some exception.
            /// </summary>
            protected virtual void OnFailed(Exception e)
            {
                LastFailureException = e;
                Failed?.Invoke(this, new ChangeEventArgs(e));
            }
            /// <summary>
            /// Runs the underlying action.
            /// </summary>
            protected virtual Task OnExecuteAsync(object parameter)
            {
                return _executeFunc();
            }

            /// <summary>
            /// Returns true when the command may execute right now;
            /// otherwise remembers the parameter for an execution after the pending can-execute check.
            /// </summary>
            protected bool CanExecuteOrQueue(object parameter)
            {
                if (_isExecuteWaiting)
                    return false;

                if (IsCanExecuteCalculated && !IsCanExecuteChecking)
                    return true;

                _isExecuteWaiting = true;
                _executeWaitingParameter = parameter;
                if (!IsCanExecuteCalculated && !IsCanExecuteChecking)
                    CheckCanExecute();

                return false;
            }

            /// <summary>
            /// Resets the execution and completion state.
            /// </summary>
            public void Reset()
            {
                IsExecuting = false;
                IsComplete = false;
            }

            public override void RefreshState() => CheckCanExecute();

            private async void CheckCanExecute()
            {
                lock (this)
                {
                    if (IsCanExecuteChecking)
                    {
                        _isCanExecuteRecheckRequested = true;
                        return;
                    }
                }
                IsCanExecuteChecking = true;

                try
                {
                    var oldCanExecute = CanExecuteCalculated;
                    var newCanExecute = await _canExecuteFunc();
                    if (oldCanExecute != newCanExecute)
                    {
                        CanExecuteCalculated = !CanExecuteCalculated;
                        RaiseCanExecuteChanged();
                    }

                    lock (this)
                    {
                        IsCanExecuteChecking = false;
                        IsCanExecuteCalculated = true;
                    }

                    if (_isCanExecuteRecheckRequested)
                    {
                        _isCanExecuteRecheckRequested = false;
                        CheckCanExecute();
                    }
                    else if (_isExecuteWaiting)
                    {
                        _isExecuteWaiting = false;
                        await ExecuteAsync(_executeWaitingParameter, true);
                        _executeWaitingParameter = null;
                    }
                }
                finally
                {
                    IsCanExecuteChecking = false;
                    IsCanExecuteCalculated = true;
                }
            }

            public override bool CanExecute(object parameter = null)
            {
                if (IsLocked || IsExecuting)
                    return false;

                if (_canExecuteFunc == null)
                    return true;

                if (!IsCanExecuteCalculated && !IsCanExecuteChecking)
                    CheckCanExecute();

                return CanExecuteCalculated;
            }

            public override async void Execute(object parameter = null) => await ExecuteAsync(parameter, true);
            public virtual async Task ExecuteAsync(object parameter = null, bool silent = false)
            {
                if (!CanExecute(parameter) || IsExecuting || IsCanExecuteChecking || !CanExecuteCalculated)
                    return;

                IsComplete = false;
                IsExecuting = true;
                LastFailureException = null;
                RaiseCanExecuteChanged();

                try
                {
                    OnStarted();
                    await OnExecuteAsync(parameter);
                    OnComplete();
                }
                catch (Exception e)
                {
                    OnFailed(e);
                    if (!silent)
                        throw;
                }
                finally
                {
                    IsExecuting = false;
                    RaiseCanExecuteChanged();
                }
            }
        }

        internal class RelayCommand0 : RelayCommand
        {
            private readonly Action _executeAction;
            private readonly Func<bool> _canExecuteFunc;
            public RelayCommand0(Action executeAction, Func<bool> canExecuteFunc = null)
            {
                this._executeAction = executeAction;
                this._canExecuteFunc = canExecuteFunc;
            }
            public RelayCommand0(Action executeAction, Expression<Func<bool>> canExecuteExpression) : base(canExecuteExpression)
            {
                this._executeAction = executeAction;
                if (canExecuteExpression != null)
                    this._canExecuteFunc = canExecuteExpression.Compile();
            }

            public override bool CanExecute(object parameter = null) => !IsLocked && (_canExecuteFunc?.Invoke() ?? true);
            public override void Execute(object parameter = null) => _executeAction();

        }

        private class RelayCommand1<T0> : RelayCommand
        {
            private readonly Action<T0> _executeAction;
            private readonly Func<T0, bool> _canExecuteFunc;
            public RelayCommand1(Action<T0> executeAction, Func<T0, bool> canExecuteFunc = null)
            {
                this._executeAction = executeAction;
                this._canExecuteFunc = canExecuteFunc;
            }

            public override bool CanExecute(object parameter = null)
            {
                if (IsLocked)
                    return false;

                if (_canExecuteFunc != null)
                    return _canExecuteFunc((T0)parameter);

                return true;
            }
            public override void Execute(object parameter = null) => _executeAction((T0)parameter);
        }

        private class RelayCommand1Async<T0> : RelayCommand0Async
        {
            private readonly Func<T0, Task> _executeFunc;
            private readonly Func<object, T0> _parameterConverterFunc;
            public RelayCommand1Async(Func<T0, Task> executeFunc, Expression<Func<bool>> canExecuteExpression, bool isAlreadyComplete, Func<object, T0> parameterConverterFunc) : base(() => executeFunc(default(T0)), canExecuteExpression, isAlreadyComplete)
            {
                this._executeFunc = executeFunc;
                this._parameterConverterFunc = parameterConverterFunc;
            }
            public RelayCommand1Async(Func<T0, Task> executeFunc, Func<Task<bool>> canExecuteFunc, bool isAlreadyComplete, Func<object, T0> parameterConverterFunc) : base(() => executeFunc(default(T0)), canExecuteFunc, isAlreadyComplete)
            {
                this._executeFunc = executeFunc;
                this._parameterConverterFunc = parameterConverterFunc;
            }
            protected override Task OnExecuteAsync(object parameter)
            {
                return _executeFunc(
                    _parameterConverterFunc != null ?
                        _parameterConverterFunc(parameter) :
                        ConversionHelper.ConvertTo<T0>(parameter, null)
                );
            }
        }

        internal class RelayCancellableCommand0Async : RelayCommand0Async, IAsyncCancellableCommand
        {
            private readonly Func<CancellationToken, Task> _cancellableExecuteFunc;
            private readonly TimeSpan _timeout;
            private CancellationTokenSource _cancellationTokenSource;
            private IAsyncCommand _cancelCommand;
            private bool _isBeingCanceled;
            private bool _wasCanceled;
            private TaskCompletionSource<CancellationFinishState> _cancellationFinishSource;
            private bool? _isTryCancelling;
            protected CancellationToken CancellationToken => _cancellationTokenSource.Token;
            /// <summary>
            /// Command to call <see cref="TryCancelAsync"/> bindably in the UI.
            /// Its command-parameter is converted into the cancellation timeout.
            /// </summary>
            public IAsyncCommand CancelCommand
            {
                get
                {
                    if (_cancelCommand == null)
                        _cancelCommand = CreateObserving<TimeSpan>(ExecuteCancelCommandAsync,
                            () => this.IsExecuting && !this.IsBeingCanceled,
                            parameter => TimeSpan.FromMilliseconds(Convert.ToDouble(parameter)),
                            null,
                            false);
                    return _cancelCommand;
                }
            }
            /// <summary>
            /// Indicates whether the underlying action is being canceled right now.
            /// </summary>
            public bool IsBeingCanceled { get => _isBeingCanceled; private set => SetProperty(ref _isBeingCanceled, value); }
            /// <summary>
            /// Indicates whether the underlying action was canceled earlier.
            /// </summary>
            public bool WasCanceled { get => _wasCanceled; private set => SetProperty(ref _wasCanceled, value); }
            /// <summary>
            /// An event that gets invoked when the underlying action is somehow canceled.
            /// <para/>
            /// Optional.
            /// </summary>
            public event EventHandler Canceled;

            public RelayCancellableCommand0Async(Func<CancellationToken, Task> executeFunc, Expression<Func<bool>> canExecuteExpression, bool isAlreadyComplete, TimeSpan timeout)
                : base(() => executeFunc(CancellationToken.None), canExecuteExpression, isAlreadyComplete)
            {
                this._cancellableExecuteFunc = executeFunc;
                this._timeout = timeout;
                this._cancellationTokenSource = new CancellationTokenSource(timeout == default ? Timeout.InfiniteTimeSpan : timeout);
            }
            public RelayCancellableCommand0Async(Func<CancellationToken, Task> executeFunc, Func<Task<bool>> canExecuteFunc, bool isAlreadyComplete, TimeSpan timeout)
                : base(() => executeFunc(CancellationToken.None), canExecuteFunc, isAlreadyComplete)
            {
                this._cancellableExecuteFunc = executeFunc;
                this._timeout = timeout;
                this._cancellationTokenSource = new CancellationTokenSource(timeout == default ? Timeout.InfiniteTimeSpan : timeout);
            }

            private void SetCancellationFinishState(CancellationFinishState state)
            {
                if (_cancellationFinishSource == null)
                    return;

                if (_isTryCancelling == true)
                {
                    _cancellationFinishSource.TrySetResult(state);
                    return;
                }

                switch (state)
                {
                    case CancellationFinishState.WasCanceled:
                        _cancellationFinishSource.TrySetResult(CancellationFinishState.WasCanceled);
                        return;
                    case CancellationFinishState.WasCompleted:
                    case CancellationFinishState.WasFailed:
                        _cancellationFinishSource.TrySetCanceled();
                        return;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(state));
                }
            }

            protected override Task OnExecuteAsync(object parameter)
            {
                return _cancellableExecuteFunc(this.CancellationToken);
            }

            /// <summary>
            /// Called when the underlying action has been canceled.
            /// </summary>
            protected virtual void OnCanceled()
            {
                IsBeingCanceled = false;
                WasCanceled = true;
                SetCancellationFinishState(CancellationFinishState.WasCanceled);
                Canceled?.Invoke(this, EventArgs.Empty);
            }

            protected override void OnComplete()
            {
                IsBeingCanceled = false;
                base.OnComplete();
                SetCancellationFinishState(CancellationFinishState.WasCompleted);
            }

            protected override void OnFailed(Exception ex)
            {
                base.OnFailed(ex);
                SetCancellationFinishState(CancellationFinishState.WasFailed);
            }

            /// <summary>
            /// Cancel the corresponding asynchronous action provided via delegate within the constructor
            /// and report how the action finished.
            /// </summary>
            public async Task<CancellationFinishState> TryCancelAsync(TimeSpan timeout = default)
            {
                if (IsBeingCanceled)
                    return CancellationFinishState.WasAlreadyCanceled;

                _cancellationFinishSource = new TaskCompletionSource<CancellationFinishState>();
                _isTryCancelling = true;

                try
                {
                    Cancel(timeout);
                    return await _cancellationFinishSource.Task;
                }
                finally
                {
                    _isTryCancelling = null;
                    _cancellationFinishSource = null;
                }
            }

            /// <summary>
            /// Cancel the corresponding asynchronous action provided via delegate within the constructor
            /// and wait until it has been canceled.
            /// </summary>
            public async Task CancelAsync(TimeSpan timeout = default)
            {
                if (IsBeingCanceled)
                    throw new InvalidOperationException("The command is already being canceled.");

                _cancellationFinishSource = new TaskCompletionSource<CancellationFinishState>();
                _isTryCancelling = false;

                try
                {
                    Cancel(timeout);
                    await _cancellationFinishSource.Task;
                }
                catch (OperationCanceledException)
                {
                    if (IsComplete)
                        throw new InvalidOperationException("Command is being canceled even though " +
                            $"method '{nameof(TryCancelAsync)}' has not been called!");
                    if (IsFailed)
                        throw new InvalidOperationException("Command is being canceled even though " +
                            $"method '{nameof(TryCancelAsync)}' has been called, but the command is not executing at the moment!",
                            LastFailureException);
                    throw;
                }
                finally
                {
                    _isTryCancelling = null;
                }
            }

            /// <summary>
            /// Cancel the corresponding asynchronous action provided via delegate within the constructor.
            /// </summary>
            public void Cancel(TimeSpan timeout = default)
            {
                if (IsBeingCanceled)
                    return;

                IsBeingCanceled = true;

                if (timeout != default)
                {
                    _cancellationTokenSource.CancelAfter(timeout);
                }
                else
                {
                    _cancellationTokenSource.Cancel();
                }
            }

            private async Task ExecuteCancelCommandAsync(TimeSpan timeout)
            {
                await TryCancelAsync(timeout);
            }

            public override async Task ExecuteAsync(object parameter = null, bool silent = false)
            {
                if (IsBeingCanceled || !CanExecute(parameter) || IsExecuting || IsCanExecuteChecking || !CanExecuteCalculated)
                    return;

                IsComplete = false;
                IsExecuting = true;
                LastFailureException = null;
                WasCanceled = false;
                _cancellationTokenSource = new CancellationTokenSource(_timeout == default ? Timeout.InfiniteTimeSpan : _timeout);
                RaiseCanExecuteChanged();

                try
                {
                    await OnExecuteAsync(parameter);
                    OnComplete();
                }
                catch (OperationCanceledException)
                {
                    OnCanceled();
                }
                catch (Exception e)
                {
                    OnFailed(e);
                    if (!silent)
                        throw;
                }
                finally
                {
                    IsExecuting = false;
                    RaiseCanExecuteChanged();
                }
            }
        }

        private class RelayCancellableCommand1Async<T0> : RelayCancellableCommand0Async
        {
            private readonly Func<T0, CancellationToken, Task> _cancellableExecuteFunc;
            private readonly Func<object, T0> _parameterConverterFunc;
            public RelayCancellableCommand1Async(Func<T0, CancellationToken, Task> executeFunc, Expression<Func<bool>> canExecuteExpression, bool isAlreadyComplete, TimeSpan timeout, Func<object, T0> parameterConverterFunc) : base(cancellationToken => executeFunc(default(T0), cancellationToken), canExecuteExpression, isAlreadyComplete, timeout)
            {
                this._cancellableExecuteFunc = executeFunc;
                this._parameterConverterFunc = parameterConverterFunc;
            }
            public RelayCancellableCommand1Async(Func<T0, CancellationToken, Task> executeFunc, Func<Task<bool>> canExecuteFunc, bool isAlreadyComplete, TimeSpan timeout, Func<object, T0> parameterConverterFunc) : base(cancellationToken => executeFunc(default(T0), cancellationToken), canExecuteFunc, isAlreadyComplete, timeout)
            {
                this._cancellableExecuteFunc = executeFunc;
                this._parameterConverterFunc = parameterConverterFunc;
            }
            protected override Task OnExecuteAsync(object parameter)
            {
                return _cancellableExecuteFunc(
                    _parameterConverterFunc != null ?
                        _parameterConverterFunc(parameter) :
                        ConversionHelper.ConvertTo<T0>(parameter, null),
                    this.CancellationToken);
            }
        }

        internal sealed class Disposable : IDisposable
        {
            private readonly RelayCommand _command;
            public Disposable(RelayCommand command) { _command = command; _command.IsLocked = true; }
            public void Dispose() => _command.IsLocked = false;
        }
    }
}
