/*
 * Builds ICommand objects for view models: synchronous delegate commands, asynchronous commands
 * whose can-execute check is awaited as a task, and asynchronous commands whose work receives a
 * CancellationToken. The static Create* methods reject a null execute delegate and construct one
 * of the nested classes. The expression overloads also subscribe to the INotifyPropertyChanged
 * objects found in the can-execute expression, so any property change on them calls Cancel, which
 * raises CanExecuteChanged in the synchronous commands and re-runs the can-execute evaluation in
 * the asynchronous ones. IsExecuting, IsRunning and LastException hold the shared execution state,
 * and Dispose removes the property-change subscriptions.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Linq;
using System.Threading;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract partial class CommandBase : ObservableObject, ICancellableCommand, ICommand, IDisposable
    {

        /// <summary>
        /// Can-execute expression whose notifiers are watched; null when the command was built
        /// without an expression, in which case no subscriptions exist.
        /// </summary>
        private readonly Expression<Func<bool>> requerySuggestedDependencies;
        /// <summary>
        /// Backing field for IsExecuting and its alias IsBusy; every command type here refuses to
        /// execute while it is true.
        /// </summary>
        private bool attached;
        private Exception exception;
        /// <summary>
        /// The command holds each source only weakly, but each source still references the command
        /// through its PropertyChanged handler until Dispose removes it.
        /// </summary>
        private List<WeakReference<INotifyPropertyChanged>> dependencies;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Used by the constructors that take no expression; dependencies stays null, so Dispose
        /// has nothing to unhook.
        /// </summary>
        private CommandBase() { }

        private CommandBase(Expression<Func<bool>> dependencies)
        {
            requerySuggestedDependencies = dependencies;
            // Subscribes during construction, before any derived constructor body has run, so a
            // property change can reach Cancel only after the command is fully built.
            UpdateDependencies();
        }

        /// <summary>
        /// Takes the objects EnumerateNotifiers yields for the expression, keeps only
        /// INotifyPropertyChanged ones, drops duplicates by equality so each source gets a single
        /// handler, wraps them weakly and subscribes to every source still alive.
        /// </summary>
        private void UpdateDependencies()
        {
            if(requerySuggestedDependencies == null) {
                return;
            }
            var deps = requerySuggestedDependencies.EnumerateNotifiers()
                .Where(o => o is INotifyPropertyChanged)
                .Distinct()
                .Select(o => new WeakReference<INotifyPropertyChanged>((INotifyPropertyChanged)o))
                .ToList();
            // The assignment inside the foreach header stores the list before subscribing, and
            // Dispose walks the same list to unsubscribe.
            foreach(var dep in dependencies = deps) {
                if(dep.TryGetTarget(out var target)) {
                    target.PropertyChanged += OnDependencyPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Reacts to every property name, not only the ones the expression reads; a change to an
        /// unrelated property of a watched object also lands here.
        /// </summary>
        private void OnDependencyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Cancel();
        }


        /// <summary>
        /// Invoked with an empty EventArgs; without handlers the null-conditional call does
        /// nothing.
        /// </summary>
        private void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// In the base class nothing is cancelled; Cancel only asks bound controls to re-query
        /// CanExecute, and AsyncCommand overrides it to re-evaluate instead.
        /// </summary>
        public virtual void Cancel()
        {
            RaiseCanExecuteChanged();
        }

        /// <summary>
        /// While the returned object is not disposed, IsExecuting is true and CanExecute of every
        /// command type here returns false, e.g. using(command.Watch()) { ... } blocks the command
        /// for the duration of the block.
        /// </summary>
        public IDisposable Watch()
        {
            return new CanExecuteSuspension(this);
        }

        #region ICommand Members

        /// <summary>
        /// Each subclass decides from its own delegates and flags; the parameter defaults to null
        /// when called without one.
        /// </summary>
        public abstract bool CanExecute(object parameter = null);

        public abstract void Execute(object parameter = null);


        /// <summary>
        /// A null canExecute means the command can execute whenever it is not suspended through
        /// Watch.
        /// </summary>
        public static ICommand CreateCommand(
            Action execute,
            Func<bool> canExecute = null)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            return new DelegateCommand(execute, canExecute);
        }

        /// <summary>
        /// The parameter is cast directly to T in both CanExecute and Execute, so a parameter of
        /// another type throws InvalidCastException there.
        /// </summary>
        public static ICommand CreateCommand2<T>(
            Action<T> execute,
            Func<T, bool> canExecute = null)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }
            return new TypedDelegateCommand<T>(execute, canExecute);
        }

        /// <summary>
        /// Compiles the expression for evaluation and watches its notifiers; when a requeryService
        /// is supplied, the new command is passed to its Dispose method before being returned.
        /// </summary>
        public static ICommand CreateCommandFromExpression(
            Action execute,
            Expression<Func<bool>> canExecute,
            IDisposableHandler requeryService = null)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            var result = new DelegateCommand(execute, canExecute);
            if(requeryService != null) {
                requeryService.Dispose(result);
            }
            return result;
        }

        /// <summary>
        /// A null canExecute falls back to a task that yields true; isSucceeded becomes the initial
        /// value of IsSucceeded.
        /// </summary>
        public static IAsyncCommand CreateAsyncCommand(
            Func<Task> execute,
            Func<Task<bool>> canExecute = null,
            bool isSucceeded = false)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            return new AsyncCommand(execute, canExecute, isSucceeded);
        }

        /// <summary>
        /// When parameterConverter is null, the command parameter is turned into T through
        /// ObjectExtensions.ConvertTo.
        /// </summary>
        public static IAsyncCommand CreateAsyncCommand<T>(
            Func<T, Task> execute,
            Func<Task<bool>> canExecute = null,
            Func<object, T> parameterConverter = null,
            bool isSucceeded = false)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            return new TypedAsyncCommand<T>(execute, canExecute, isSucceeded, parameterConverter);
        }

        /// <summary>
        /// The synchronous canExecute is wrapped in Task.Run, so each evaluation runs on the thread
        /// pool and its result is awaited by EvaluateCanExecute.
        /// </summary>
        public static IAsyncCommand CreateAsyncCommandWithCanExecute(
            Func<Task> execute,
            Func<bool> canExecute,
            bool isSucceeded = false)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            return new AsyncCommand(execute, () => Task.Run(canExecute), isSucceeded);
        }

        public static IAsyncCommand CreateAsyncCommandWithCanExecute<T>(
            Func<T, Task> execute,
            Func<bool> canExecute,
            Func<object, T> parameterConverter = null,
            bool isSucceeded = false)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            return new TypedAsyncCommand<T>(execute, () => Task.Run(canExecute), isSucceeded, parameterConverter);
        }

        /// <summary>
        /// Same watching of expression notifiers as CreateCommandFromExpression, but the resulting
        /// command runs the asynchronous execute delegate.
        /// </summary>
        public static IAsyncCommand CreateAsyncCommandFromExpression(
            Func<Task> execute,
            Expression<Func<bool>> canExecute,
            IDisposableHandler requeryService = null,
            bool isSucceeded = false)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            var result = new AsyncCommand(execute, canExecute, isSucceeded);
            if(requeryService != null) {
                requeryService.Dispose(result);
            }
            return result;
        }

        public static IAsyncCommand CreateAsyncCommandFromExpression<T>(
            Func<T, Task> execute,
            Expression<Func<bool>> canExecute,
            Func<object, T> parameterConverter = null,
            IDisposableHandler requeryService = null,
            bool isSucceeded = false)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            var result = new TypedAsyncCommand<T>(execute, canExecute, isSucceeded, parameterConverter);
            if(requeryService != null) {
                requeryService.Dispose(result);
            }
            return result;
        }

        /// <summary>
        /// A default (zero) timeout creates a token source that cancels only when Run is called; a
        /// positive timeout makes the source cancel itself once that span has passed after a run
        /// starts.
        /// </summary>
        public static IToolCommand CreateCancellableAsyncCommand(
            Func<CancellationToken, Task> execute,
            Func<Task<bool>> canExecute,
            TimeSpan timeout = default,
            bool isSucceeded = false)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            return new AsyncCancellableCommand(execute, canExecute, isSucceeded, timeout);
        }

        public static IToolCommand CreateCancellableAsyncCommand<T>(
            Func<T, CancellationToken, Task> execute,
            Func<Task<bool>> canExecute,
            TimeSpan timeout = default,
            Func<object, T> parameterConverter = null,
            bool isSucceeded = false)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            return new TypedAsyncCancellableCommand<T>(execute, canExecute, isSucceeded, timeout, parameterConverter);
        }

        public static IToolCommand CreateCancellableAsyncCommandWithCanExecute(
            Func<CancellationToken, Task> execute,
            Func<bool> canExecute,
            TimeSpan timeout = default,
            bool isSucceeded = false)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            return new AsyncCancellableCommand(execute, () => Task.Run(canExecute), isSucceeded, timeout);
        }

        public static IToolCommand CreateCancellableAsyncCommandWithCanExecute<T>(
            Func<T, CancellationToken, Task> execute,
            Func<bool> canExecute,
            TimeSpan timeout = default,
            Func<object, T> parameterConverter = null,
            bool isSucceeded = false)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            return new TypedAsyncCancellableCommand<T>(execute, () => Task.Run(canExecute), isSucceeded, timeout, parameterConverter);
        }

        /// <summary>
        /// Watches the expression's notifiers like the other expression factories; note that
        /// requeryService comes last here, after isSucceeded.
        /// </summary>
        public static IToolCommand CreateCancellableAsyncCommandFromExpression(
            Func<CancellationToken, Task> execute,
            Expression<Func<bool>> canExecute,
            TimeSpan timeout = default,
            bool isSucceeded = false,
            IDisposableHandler requeryService = null)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            var result = new AsyncCancellableCommand(execute, canExecute, isSucceeded, timeout);
            if(requeryService != null) {
                requeryService.Dispose(result);
            }
            return result;
        }

        public static IToolCommand CreateCancellableAsyncCommandFromExpression<T>(
            Func<T, CancellationToken, Task> execute,
            Expression<Func<bool>> canExecute,
            TimeSpan timeout = default,
            Func<object, T> parameterConverter = null,
            bool isSucceeded = false,
            IDisposableHandler requeryService = null)
        {
            if(execute is null) {
                throw new ArgumentNullException(nameof(execute));
            }

            var result = new TypedAsyncCancellableCommand<T>(execute, canExecute, isSucceeded, timeout, parameterConverter);
            if(requeryService != null) {
                requeryService.Dispose(result);
            }
            return result;
        }

        #endregion

        /// <summary>
        /// The setter raises CanExecuteChanged on every assignment, even when the value does not
        /// change.
        /// </summary>
        public bool IsExecuting {
            get => attached;
            set {
                attached = value;
                RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Reads LastException, which StartAsync clears at the start of each run and OnFaulted
        /// sets.
        /// </summary>
        public bool HasException => LastException != null;

        /// <summary>
        /// False here; AsyncCancellableCommand overrides it to true.
        /// </summary>
        public virtual bool IsCancelable => false;

        public Exception Error => LastException;

        /// <summary>
        /// Alias of IsExecuting, so setting it also raises CanExecuteChanged.
        /// </summary>
        public bool IsBusy { get => IsExecuting; set => IsExecuting = value; }

        /// <summary>
        /// The private setter is still reachable from the nested command classes, which record
        /// failures and clear them on each start.
        /// </summary>
        public Exception LastException { get => exception; private set => exception = value; }

        /// <summary>
        /// <see cref="Dispose"/> unhooks the <see cref="INotifyPropertyChanged.PropertyChanged"/>
        /// event handlers that were hooked up during the instantiation 
        /// of this <see cref="CommandBase"/> object. 
        /// </summary>
        void IDisposable.Dispose()
        {
            // Null when the command was built without an expression; sources already collected are
            // skipped because TryGetTarget fails.
            if(dependencies != null) {
                foreach(var dep in dependencies) {
                    if(dep.TryGetTarget(out var target)) {
                        target.PropertyChanged -= OnDependencyPropertyChanged;
                    }
                }
            }
        }

        #region Inner Classes

        /// <summary>
        /// Asynchronous command that caches the result of an awaited can-execute check in
        /// CanExecuteResult and defers a start request that arrives before any result exists,
        /// running it once the evaluation finishes.
        /// </summary>
        internal class AsyncCommand : CommandBase, IAsyncCommand, ICancellableCommand, ICommand, IValidatable2, INotifyPropertyChanged
        {
            /// <summary>
            /// Shared by every instance that has no can-execute delegate; it yields a task whose
            /// result is true.
            /// </summary>
            private static readonly Func<Task<bool>> DefaultYesCanExecuteTask = () => TaskExtensions.ToTask(true);

            private readonly Func<Task> runner;
            private readonly Func<Task<bool>> canExecuteTask;
            private bool isRunning;
            private bool canExecuteResult;
            private bool isSucceeded;
            /// <summary>
            /// Set when an evaluation is requested while one is in flight, so the running
            /// evaluation starts another after it finishes.
            /// </summary>
            private bool reevaluateRequested;
            /// <summary>
            /// executionPending and pendingParameter remember one start request made before a
            /// can-execute result was available; later requests are dropped while it is pending.
            /// </summary>
            private bool executionPending;
            private object pendingParameter;
            private bool isEvaluatingCanExecute;
            private bool hasEvaluatedCanExecute;

            public event EventHandler Started;
            public event EventHandler Completed;
            public event EventHandler<ChangeEventArgs> Faulted;

            /// <summary>
            /// The interface's Stopped event is the same event as Completed.
            /// </summary>
            event EventHandler IAsyncCommand.Stopped { add => Completed += value; remove => Completed -= value; }

            /// <summary>
            /// The interface's ResultReady event is the same event as Faulted and carries the
            /// exception.
            /// </summary>
            event EventHandler<ChangeEventArgs> IAsyncCommand.ResultReady { add => Faulted += value; remove => Faulted -= value; }

            public bool IsStarted => IsRunning;

            public bool IsActive => IsRunning;

            public bool IsFinished => IsSucceeded;

            /// <summary>
            /// The expression is compiled once here, and each evaluation runs it through Task.Run;
            /// the base constructor has already subscribed to its notifiers.
            /// </summary>
            public AsyncCommand(
                Func<Task> runner,
                Expression<Func<bool>> requerySuggestedDependencies,
                bool isSucceeded)
                : base(requerySuggestedDependencies)
            {
                this.runner = runner;
                if(requerySuggestedDependencies == null) {
                    canExecuteTask = DefaultYesCanExecuteTask;
                }
                else {
                    var canExecute = requerySuggestedDependencies.Compile();
                    canExecuteTask = () => Task.Run(canExecute);
                }
                this.isSucceeded = isSucceeded;
            }

            /// <summary>
            /// Chains to the parameterless base constructor, so this form watches no notifiers and
            /// relies on explicit Cancel calls to re-evaluate.
            /// </summary>
            public AsyncCommand(
                Func<Task> runner,
                Func<Task<bool>> canExecute,
                bool isSucceeded)
            {
                this.runner = runner;
                canExecuteTask = canExecute ?? DefaultYesCanExecuteTask;
                this.isSucceeded = isSucceeded;
            }

            #region Properties

            protected bool IsEvaluatingCanExecute {
                get => isEvaluatingCanExecute;
                private set => isEvaluatingCanExecute = value;
            }

            protected bool HasEvaluatedCanExecute {
                get => hasEvaluatedCanExecute;
                private set => hasEvaluatedCanExecute = value;
            }

            public bool IsRunning {
                get => isRunning;
                protected set => this.SetProperty(ref isRunning, value, nameof(IsRunning));
            }

            public bool IsSucceeded {
                get => isSucceeded;
                protected set => this.SetProperty(ref isSucceeded, value, nameof(IsSucceeded));
            }

            /// <summary>
            /// Starts false, so CanExecute reports false until the first evaluation completes with
            /// true.
            /// </summary>
            public bool CanExecuteResult {
                get => canExecuteResult;
                private set => this.SetProperty(ref canExecuteResult, value, nameof(CanExecuteResult));
            }

            #endregion

            #region Methods

            /// <summary>
            /// Awaits the can-execute task and stores its result; a call made while an evaluation
            /// is running only sets reevaluateRequested, and after finishing the running evaluation
            /// either starts another one or, if a start was deferred, runs that start.
            /// </summary>
            private async void EvaluateCanExecute()
            {
                lock(this) {
                    if(IsEvaluatingCanExecute) {
                        reevaluateRequested = true;
                        return;
                    }
                }
                IsEvaluatingCanExecute = true;
                try {
                    // Example: previous false and result true flips CanExecuteResult to true and
                    // raises CanExecuteChanged; an unchanged result raises nothing.
                    var previous = CanExecuteResult;
                    var result = await canExecuteTask();
                    if(previous != result) {
                        CanExecuteResult = !CanExecuteResult;
                        RaiseCanExecuteChanged();
                    }
                    lock(this) {
                        IsEvaluatingCanExecute = false;
                        HasEvaluatedCanExecute = true;
                    }
                    // The repeated evaluation reads current state; returning here leaves
                    // executionPending set, so that later evaluation performs the deferred start.
                    if(reevaluateRequested) {
                        reevaluateRequested = false;
                        EvaluateCanExecute();
                        return;
                    }
                    if(!executionPending) {
                        return;
                    }
                    executionPending = false;
                    // catchExceptions is true so a failure of the deferred run goes to OnFaulted
                    // and LastException; HasEvaluatedCanExecute was set just above, so
                    // IsReadyToExecute lets this call through.
                    await StartAsync(pendingParameter, true);
                    pendingParameter = null;
                }
                finally {
                    // Resets the flags also when canExecuteTask throws, so a later call can start
                    // a new evaluation.
                    IsEvaluatingCanExecute = false;
                    HasEvaluatedCanExecute = true;
                }
            }

            /// <summary>
            /// Returns true only once a can-execute result exists and no evaluation is running.
            /// Otherwise it records the parameter as pending, starts the first evaluation if none
            /// has happened, and returns false. Example: the first Execute before any evaluation
            /// returns here false; when the evaluation ends, EvaluateCanExecute calls StartAsync
            /// with the stored parameter.
            /// </summary>
            protected bool IsReadyToExecute(object parameter)
            {
                // A start already waits for an evaluation, so this request and its parameter are
                // dropped.
                if(executionPending) {
                    return false;
                }
                if(HasEvaluatedCanExecute && !IsEvaluatingCanExecute) {
                    return true;
                }
                executionPending = true;
                pendingParameter = parameter;
                if(!HasEvaluatedCanExecute && !IsEvaluatingCanExecute) {
                    EvaluateCanExecute();
                }
                return false;
            }

            protected virtual void OnStarted()
            {
                Started?.Invoke(this, EventArgs.Empty);
            }

            /// <summary>
            /// IsSucceeded is set before Completed is raised, so handlers see the run as succeeded.
            /// </summary>
            protected virtual void OnCompleted()
            {
                IsSucceeded = true;
                Completed?.Invoke(this, EventArgs.Empty);
            }

            /// <summary>
            /// The exception is stored before Faulted is raised, so handlers can read HasException
            /// and LastException.
            /// </summary>
            protected virtual void OnFaulted(Exception exception)
            {
                LastException = exception;
                Faulted?.Invoke(this, new ChangeEventArgs(exception));
            }

            /// <summary>
            /// Subclasses override this to supply the work; the typed subclasses never use the base
            /// runner.
            /// </summary>
            protected virtual Task BuildTask(object parameter)
            {
                return runner();
            }

            /// <summary>
            /// Sets IsRunning and IsSucceeded back to false; LastException and CanExecuteResult
            /// keep their values.
            /// </summary>
            public void Validate()
            {
                IsRunning = false;
                IsSucceeded = false;
            }

            /// <summary>
            /// A dependency change therefore re-runs the can-execute check, and CanExecuteChanged
            /// is raised only if the result flips.
            /// </summary>
            public override void Cancel()
            {
                EvaluateCanExecute();
            }

            #endregion

            #region ICommand

            /// <summary>
            /// Returns the cached result and starts the first evaluation lazily, so a first call
            /// returns the initial false and a later CanExecuteChanged reports the real value.
            /// </summary>
            public override bool CanExecute(object parameter = null)
            {
                if(IsExecuting || IsRunning) {
                    return false;
                }

                // If the specific canExecute delegate is not set then default to
                // true; allowing the command to execute
                if(canExecuteTask == null) {
                    return true;
                }

                if(!HasEvaluatedCanExecute && !IsEvaluatingCanExecute) {
                    EvaluateCanExecute();
                }
                return CanExecuteResult;
            }

            /// <summary>
            /// Refuses silently when a can-execute result is missing, the command is already
            /// running, an evaluation is in flight or the last result was false; otherwise it runs
            /// BuildTask and reports through OnStarted, OnCompleted or OnFaulted.
            /// </summary>
            public virtual async Task StartAsync(object parameter = null, bool catchExceptions = false)
            {
                if(!IsReadyToExecute(parameter)
                    || IsRunning
                    || IsEvaluatingCanExecute
                    || !CanExecuteResult) {
                    return;
                }
                IsSucceeded = false;
                IsRunning = true;
                LastException = null;
                // Running makes CanExecute return false, so bound controls are told to re-query.
                RaiseCanExecuteChanged();
                try {
                    try {
                        // OnStarted sits inside the try, so an exception from a Started handler is
                        // treated as a fault of the run.
                        OnStarted();
                        await BuildTask(parameter);
                        OnCompleted();
                    }
                    catch(Exception exception) {
                        OnFaulted(exception);
                        // With catchExceptions false the caller sees the exception after Faulted
                        // has been raised.
                        if(!catchExceptions) {
                            throw;
                        }
                    }
                }
                finally {
                    // Runs on success and on failure, so the command becomes executable again
                    // after any outcome.
                    IsRunning = false;
                    RaiseCanExecuteChanged();
                }
            }

            /// <summary>
            /// async void, so catchExceptions is true and failures surface only through Faulted and
            /// LastException.
            /// </summary>
            public override async void Execute(object parameter = null)
            {
                await StartAsync(parameter, true);
            }

            #endregion
        }

        private partial class TypedAsyncCommand<T> : AsyncCommand
        {
            /// <summary>
            /// The base runner is null for this class; BuildTask below calls this typed runner
            /// instead.
            /// </summary>
            private readonly Func<T, Task> runner;
            private readonly Func<object, T> parameterConverter;

            /// <summary>
            /// Passing null as the base runner selects the base constructor by canExecute's static
            /// type, here the task-returning delegate.
            /// </summary>
            public TypedAsyncCommand(Func<T, Task> runner, Func<Task<bool>> canExecute, bool isSucceeded, Func<object, T> parameterConverter)
                : base(null, canExecute, isSucceeded)
            {
                this.runner = runner;
                this.parameterConverter = parameterConverter;
            }

            /// <summary>
            /// This overload reaches the expression constructor of AsyncCommand, so the
            /// expression's notifiers are watched.
            /// </summary>
            public TypedAsyncCommand(Func<T, Task> runner, Expression<Func<bool>> canExecute, bool isSucceeded, Func<object, T> parameterConverter)
                : base(null, canExecute, isSucceeded)
            {
                this.runner = runner;
                this.parameterConverter = parameterConverter;
            }

            /// <summary>
            /// The converter, when given, takes precedence over ObjectExtensions.ConvertTo for
            /// turning the command parameter into T.
            /// </summary>
            protected override Task BuildTask(object parameter)
            {
                return runner(parameterConverter != null
                    ? parameterConverter(parameter)
                    : ObjectExtensions.ConvertTo<T>(parameter, null));
            }
        }

        internal partial class AsyncCancellableCommand : AsyncCommand, IToolCommand, IAsyncCommand, ICancellableCommand, ICommand, IValidatable2, INotifyPropertyChanged
        {
            /// <summary>
            /// Receives the token of the source that StartAsync creates for the current run.
            /// </summary>
            private readonly Func<CancellationToken, Task> runner;
            /// <summary>
            /// Kept so each StartAsync can build a fresh token source with the same timeout.
            /// </summary>
            private readonly TimeSpan timeout;
            /// <summary>
            /// Replaced at every start; created in the constructors as well, so CancellationToken
            /// and Run work before the first start.
            /// </summary>
            private CancellationTokenSource cancellationTokenSource;
            /// <summary>
            /// Cached command behind CancelCommand, created on first access.
            /// </summary>
            private IAsyncCommand innerCommand;
            private bool isCancellationRequested;
            private bool isCanceled;
            /// <summary>
            /// Exists only while ExecuteAsync or RunAsync is waiting; SetExecutionState completes
            /// it.
            /// </summary>
            private TaskCompletionSource<ExecutionState> completionSource;
            /// <summary>
            /// True while ExecuteAsync waits, false while RunAsync waits, null otherwise; it
            /// decides how SetExecutionState reports the outcome.
            /// </summary>
            private bool? returnsState;

            public event EventHandler Canceled;

            public event EventHandler ProgressChanged;

            public AsyncCancellableCommand(Func<CancellationToken, Task> runner, Func<Task<bool>> canExecute, bool isSucceeded, TimeSpan timeout)
                : base(null, canExecute, isSucceeded)
            {
                this.runner = runner;
                this.timeout = timeout;
                // A positive timeout starts the countdown at construction; zero or negative gives
                // a source that cancels only through Run.
                cancellationTokenSource = timeout > default(TimeSpan) ? new CancellationTokenSource(timeout) : new CancellationTokenSource();
            }

            public AsyncCancellableCommand(Func<CancellationToken, Task> runner, Expression<Func<bool>> canExecute, bool isSucceeded, TimeSpan timeout)
                : base(null, canExecute, isSucceeded)
            {
                this.runner = runner;
                this.timeout = timeout;
                cancellationTokenSource = timeout > default(TimeSpan) ? new CancellationTokenSource(timeout) : new CancellationTokenSource();
            }

            public override bool IsCancelable => true;

            /// <summary>
            /// True only while a run is in progress and no cancellation has been requested yet.
            /// </summary>
            public bool CanCancel => IsRunning && !IsCancellationRequested;

            /// <summary>
            /// Calls Run with the default timeout, so using this command cancels the current token
            /// immediately.
            /// </summary>
            public IAsyncCommand CancelCommand => innerCommand ??= CreateAsyncCommand(() => { Run(); return Task.CompletedTask; });

            #region Properties

            protected CancellationToken CancellationToken {
                get => cancellationTokenSource.Token;
            }

            public bool IsCancellationRequested {
                get => isCancellationRequested;
                private set => this.SetProperty(ref isCancellationRequested, value, nameof(IsCancellationRequested));
            }

            public bool IsCanceled {
                get => isCanceled;
                private set => this.SetProperty(ref isCanceled, value, nameof(IsCanceled));
            }

            #endregion

            #region Methods

            /// <summary>
            /// With nobody waiting it does nothing. For ExecuteAsync the state itself is the
            /// result. For RunAsync a cancellation completes the task with Canceled, while
            /// completion and fault cancel the task so RunAsync's catch can tell them apart. The
            /// Try methods ignore a second report.
            /// </summary>
            private void SetExecutionState(ExecutionState state)
            {
                if(completionSource == null) {
                    return;
                }
                if(returnsState == true) {
                    completionSource.TrySetResult(state);
                    return;
                }
                switch(state) {
                    case ExecutionState.Canceled:
                        completionSource.TrySetResult(ExecutionState.Canceled);
                        return;
                    case ExecutionState.Completed:
                    case ExecutionState.Faulted:
                        completionSource.TrySetCanceled();
                        return;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(state));
                }
            }

            /// <summary>
            /// Clearing IsCancellationRequested lets the command be started and cancelled again.
            /// </summary>
            protected virtual void OnCanceled()
            {
                IsCancellationRequested = false;
                IsCanceled = true;
                SetExecutionState(ExecutionState.Canceled);
                Canceled?.Invoke(this, EventArgs.Empty);
            }

            /// <summary>
            /// The request flag is cleared before base.OnCompleted, so Completed handlers already
            /// see it false.
            /// </summary>
            protected override void OnCompleted()
            {
                IsCancellationRequested = false;
                base.OnCompleted();
                SetExecutionState(ExecutionState.Completed);
            }

            protected override void OnFaulted(Exception exception)
            {
                base.OnFaulted(exception);
                SetExecutionState(ExecutionState.Faulted);
            }

            /// <summary>
            /// Passes the token of the source created at the start of this run.
            /// </summary>
            protected override Task BuildTask(object parameter)
            {
                return runner(CancellationToken);
            }

            /// <summary>
            /// If a cancellation is already pending it returns CancellationRequested at once.
            /// Otherwise it installs a completion source, requests cancellation through Run and
            /// waits for the state that OnCanceled, OnCompleted or OnFaulted reports.
            /// </summary>
            public async Task<ExecutionState> ExecuteAsync(TimeSpan timeout = default)
            {
                if(IsCancellationRequested) {
                    return ExecutionState.CancellationRequested;
                }
                completionSource = new TaskCompletionSource<ExecutionState>();
                returnsState = true;
                try {
                    Run(timeout);
                    return await completionSource.Task;
                }
                finally {
                    // Clearing both fields keeps a later run from completing this finished waiter.
                    returnsState = null;
                    completionSource = null;
                }
            }

            /// <summary>
            /// Requests cancellation and waits. A run that ends canceled lets it return normally;
            /// one that completes throws InvalidOperationException, because OnCompleted set
            /// IsSucceeded before the task was cancelled; one that faulted throws
            /// InvalidOperationException wrapping LastException.
            /// </summary>
            public async Task RunAsync(TimeSpan timeout = default)
            {
                if(IsCancellationRequested) {
                    // A cancellation request is already outstanding, so no second request is made.
                    throw new InvalidOperationException();
                }
                completionSource = new TaskCompletionSource<ExecutionState>();
                returnsState = false;
                try {
                    try {
                        Run(timeout);
                        await completionSource.Task;
                    }
                    catch(OperationCanceledException) {
                        if(IsSucceeded) {
                            throw new InvalidOperationException();
                        }
                        if(HasException) {
                            throw new InvalidOperationException(null, LastException);
                        }
                        // Neither succeeded nor faulted, so the OperationCanceledException itself
                        // reaches the caller.
                        throw;
                    }
                }
                finally {
                    returnsState = null;
                }
            }

            /// <summary>
            /// Only the first call takes effect until OnCanceled or OnCompleted clears
            /// IsCancellationRequested; a positive timeout delays the cancellation through
            /// CancelAfter, otherwise the token is cancelled at once. The runner must observe the
            /// token for the run to end as canceled.
            /// </summary>
            public void Run(TimeSpan timeout = default)
            {
                if(IsCancellationRequested) {
                    return;
                }
                IsCancellationRequested = true;
                if(timeout > default(TimeSpan)) {
                    cancellationTokenSource.CancelAfter(timeout);
                }
                else {
                    cancellationTokenSource.Cancel();
                }
            }

            /// <summary>
            /// Waits through ExecuteAsync and discards the reported state.
            /// </summary>
            private async Task WaitForCancellationAsync(TimeSpan timeout)
            {
                await ExecuteAsync(timeout);
            }

            #endregion

            #region ICommand

            /// <summary>
            /// Also refuses while a cancellation request is outstanding. Each run gets a new token
            /// source, so a token cancelled in an earlier run does not affect it; unlike the base
            /// class, Started is not raised here.
            /// </summary>
            public override async Task StartAsync(object parameter = null, bool catchExceptions = false)
            {
                if(IsCancellationRequested
                    || !IsReadyToExecute(parameter)
                    || IsRunning
                    || IsEvaluatingCanExecute
                    || !CanExecuteResult) {
                    return;
                }
                IsSucceeded = false;
                IsRunning = true;
                LastException = null;
                IsCanceled = false;
                // With a positive timeout the countdown begins now, so a run lasting longer than
                // the timeout is cancelled.
                cancellationTokenSource = timeout > default(TimeSpan) ? new CancellationTokenSource(timeout) : new CancellationTokenSource();
                RaiseCanExecuteChanged();
                try {
                    try {
                        await BuildTask(parameter);
                        OnCompleted();
                    }
                    catch(OperationCanceledException) {
                        OnCanceled();
                    }
                    catch(Exception exception) {
                        OnFaulted(exception);
                        // Other exceptions are rethrown only when the caller asked for them;
                        // Execute passes true.
                        if(!catchExceptions) {
                            throw;
                        }
                    }
                }
                finally {
                    IsRunning = false;
                    RaiseCanExecuteChanged();
                }
            }

            #endregion
        }

        private partial class TypedAsyncCancellableCommand<T> : AsyncCancellableCommand
        {
            /// <summary>
            /// Used by BuildTask in place of the untyped base runner, which is null for this class.
            /// </summary>
            private readonly Func<T, CancellationToken, Task> runner;
            private readonly Func<object, T> parameterConverter;

            /// <summary>
            /// Passing null as the base runner selects the base constructor by canExecute's static
            /// type, here the task-returning delegate.
            /// </summary>
            public TypedAsyncCancellableCommand(Func<T, CancellationToken, Task> runner, Func<Task<bool>> canExecute, bool isSucceeded, TimeSpan timeout, Func<object, T> parameterConverter)
                : base(null, canExecute, isSucceeded, timeout)
            {
                this.runner = runner;
                this.parameterConverter = parameterConverter;
            }

            public TypedAsyncCancellableCommand(Func<T, CancellationToken, Task> runner, Expression<Func<bool>> canExecute, bool isSucceeded, TimeSpan timeout, Func<object, T> parameterConverter)
                : base(null, canExecute, isSucceeded, timeout)
            {
                this.runner = runner;
                this.parameterConverter = parameterConverter;
            }

            /// <summary>
            /// The converted parameter comes first and the current run's token second.
            /// </summary>
            protected override Task BuildTask(object parameter)
            {
                return runner(parameterConverter != null
                    ? parameterConverter(parameter)
                    : ObjectExtensions.ConvertTo<T>(parameter, null), CancellationToken);
            }
        }

        /// <summary>
        /// Scope returned by Watch that sets IsExecuting to true on creation and to false on
        /// Dispose; the flag is a single bool rather than a counter, so disposing any of several
        /// overlapping suspensions makes the command executable again.
        /// </summary>
        internal sealed class CanExecuteSuspension : IDisposable
        {
            private readonly CommandBase command;

            public CanExecuteSuspension(CommandBase command)
            {
                this.command = command;
                command.IsExecuting = true;
            }

            public void Dispose()
            {
                command.IsExecuting = false;
            }
        }

        /// <summary>
        /// Synchronous command wrapping an Action and an optional predicate; it refuses only while
        /// suspended or when the predicate returns false.
        /// </summary>
        internal class DelegateCommand : CommandBase
        {
            private readonly Action execute;
            private readonly Func<bool> canExecute;

            /// <summary>
            /// Uses the parameterless base constructor, so no notifiers are watched and
            /// CanExecuteChanged is raised only through Cancel or IsExecuting.
            /// </summary>
            public DelegateCommand(Action execute, Func<bool> canExecute = null)
            {
                this.execute = execute;
                this.canExecute = canExecute;
            }

            /// <summary>
            /// This constructor allows us to hook up the 'body' (= logic) of the 
            /// command in the constructor of the owning class, 
            /// instead of relying on an inheritance hierarchy.
            /// However, it is more advised to override the 'virtual'
            /// methods 'Execute' and 'CanExecute' in a derived class.
            /// </summary>
            public DelegateCommand(Action execute, Expression<Func<bool>> canExecute) : base(canExecute)
            {
                // Compiled once; the base constructor has already subscribed to the expression's
                // notifiers.
                this.execute = execute;
                if(canExecute != null) {
                    this.canExecute = canExecute.Compile();
                }
            }

            /// <summary>
            /// Called as part of <see cref="ICommand.CanExecute"/>.
            /// Override to determine if the command can execute if based on the parameter.
            /// </summary>
            public override bool CanExecute(object parameter = null)
            {
                // True while a Watch suspension is active.
                if(IsExecuting) {
                    return false;
                }
                // We may have a delegate provided that can determine if the command can execute.
                return canExecute?.Invoke() ?? true;
            }

            /// <summary>
            /// Called as part of <see cref="ICommand.Execute"/>.
            /// Override to run the code for the command.
            /// </summary>
            public override void Execute(object parameter = null)
            {
                // Runs the action directly without consulting CanExecute or setting IsExecuting.
                execute();
            }
        }

        /// <summary>
        /// Synchronous command whose action and optional predicate receive the command parameter
        /// cast to T; it refuses while suspended through Watch, and a parameter of another type
        /// throws InvalidCastException in both CanExecute and Execute.
        /// </summary>
        private class TypedDelegateCommand<T> : CommandBase
        {
            private readonly Action<T> execute;
            private readonly Func<T, bool> canExecute;

            public TypedDelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
            {
                this.execute = execute;
                this.canExecute = canExecute;
            }

            /// <summary>
            /// Called as part of <see cref="ICommand.CanExecute"/>.
            /// Override to determine if the command can execute if based on the parameter.
            /// </summary>
            public override bool CanExecute(object parameter = null)
            {
                if(IsExecuting) {
                    return false;
                }
                // We may have a delegate provided that can determine if the command can execute.
                return canExecute?.Invoke((T)parameter) ?? true;
            }

            /// <summary>
            /// Called as part of <see cref="ICommand.Execute"/>.
            /// Override to run the code for the command.
            /// </summary>
            public override void Execute(object parameter = null)
            {
                execute((T)parameter);
            }
        }

        #endregion

    }

}
