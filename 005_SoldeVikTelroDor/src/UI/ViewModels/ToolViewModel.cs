/*
 * Drives a tool dialog. It holds a tool definition, its parameter collection and a set of
 * parameter pages, and runs the tool when RunToolCommand fires. A run checks page errors, then
 * page completeness, then an optional confirmation. It then executes under an optional progress
 * dialog, saves history, shows a result dialog and may ask the view to close. Parameter change
 * notifications are re-raised as ParameterPropertyChanged, pages removed from Pages are disposed,
 * and Dispose detaches every handler. Derived classes add pages through AddPages and then call
 * Initialize, which walks those pages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.History;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.UI.Common.Options;
using SoldeVik.TelroDor.UI.Dialogs;
using SoldeVik.TelroDor.UI.ViewModels.Pages;
using SoldeVik.TelroDor.Utilities;
using DialogCoordinator = SoldeVik.TelroDor.UI.Common.Dialogs.DialogCoordinator;
using ProgressDialogController = SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs.ProgressDialogController;
using RelayCommand = SoldeVik.TelroDor.Internal.RelayCommand2;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public abstract partial class ToolViewModel : BaseValidationViewModel, IOptionsProvider, IHelp, IDisposable
    {
        /// <summary>
        /// Raised after a Success or Cancel result so the view can close the window; a Failure
        /// result or an exception during the run leaves the dialog open.
        /// </summary>
        public event EventHandler RequestClose;
        /// <summary>
        /// Re-raised with the parameter and the changed property name for each PropertyChanged of a
        /// parameter that implements INotifyPropertyChanged.
        /// </summary>
        public event ParameterPropertyChangedHandler ParameterPropertyChanged;

        /// <summary>
        /// Validation, completeness and warnings are all aggregated over these pages; a page
        /// removed from the collection is unsubscribed and disposed by PagesCollectionChanged.
        /// </summary>
        public ObservableCollection<ParameterPageViewModel> Pages { get; } = new ObservableCollection<ParameterPageViewModel>();

        /// <summary>
        /// Parameter subscriptions made here must be undone in Dispose. Options always starts with
        /// Help, adds Customize only when ToolCustomizer accepts the tool and adds Documentation
        /// only for a non-zero HelpId. Title starts as DisplayName and is replaced by ITitled.Title
        /// through the setter, so a null title there throws.
        /// </summary>
        protected ToolViewModel(IToolDefinition tool, IMapHolder mapSource) 
        {
            _tool = tool;
            _params = _tool.Parameters;
            _mapSource = mapSource;
            _title = _tool.DisplayName;
            UIScale = XtSingleton<BehaviorSettings>.Instance.View.UIScale;

            foreach (var p in _params.OfType<INotifyPropertyChanged>())
            {
                p.PropertyChanged += OnParameterPropertyChanged;
            }

            Pages.CollectionChanged += PagesCollectionChanged;

            var options = new ObservableCollection<IOption>();
            options.Add(new HelpOption());
            // Options receives the same collection instance, so the conditional adds below still
            // show up in it.
            Options = options;

            if (IsCustomizable)
            {
                options.Add(new CustomizeOption(_tool));
            }
            
            if (_tool.HelpId != 0)
            {
                options.Add(new DocumentationOption());
            }

            if (_tool is ITitled titledTool) 
            {
                Title = titledTool.Title;
            }
        }

        /// <summary>
        /// The URL resolves asynchronously and a VideoOption is appended only for a non-empty
        /// result. InvalidateRequerySuggested then makes WPF re-query CanExecute so controls bound
        /// to the new option refresh.
        /// </summary>
        public async Task CheckVideoOption(string id)
        {
            var result = await VideoUrlCache.ResolveUrlAsync(id);

            if (!string.IsNullOrEmpty(result))
            {
                Options.Add(new VideoOption(result));
                CommandManager.InvalidateRequerySuggested();
            }
        }

        ICommand _reportCommand;
        /// <summary>
        /// Created lazily on first access. The command parameter becomes the report message only
        /// when it is a string. The same instance is handed to the error dialogs so the user can
        /// report a failure from there.
        /// </summary>
        public ICommand ReportCommand
        {
            get
            {
                if (_reportCommand == null)
                {
                    _reportCommand = new RelayCommand(async (p) =>
                    {
                        await SendReport(p as string);
                    });
                }
                return _reportCommand;
            }
        }

        /// <summary>
        /// Uses the same effective tool and filtered parameters that a run would execute, so the
        /// report describes what would actually run. The message is attached only when it is
        /// non-empty.
        /// </summary>
        private async Task SendReport(string message)
        {
            GetEffectiveToolAndParameters(out var tool, out var parameters);

            var e = new ToolParametersEventArgs(tool, parameters);

            if (!string.IsNullOrEmpty(message))
            {
                e.Message = message;
            }

            await SendAppUsage(e);
        }

        protected bool IsDisposed { get; private set; }

        private double _scale;

        /// <summary>
        /// Seeded once from BehaviorSettings in the constructor; later changes to that setting are
        /// not picked up here.
        /// </summary>
        public double UIScale
        {
            get { return _scale; }
            set { SetProperty(ref _scale, value); }
        }

        protected readonly IToolDefinition _tool;

        protected IMapHolder _mapSource;

        string _title;

        IParameterCollection _params;

        public IParameterCollection Parameters => _params;

        public bool IsCustomizable => ToolCustomizer.IsCustomizable(_tool);

        /// <summary>
        /// Has no backing field: it reads and writes the shared BehaviorSettings view setting, so a
        /// change affects every dialog that reads it. Setting the current value returns early
        /// without raising notifications.
        /// </summary>
        public bool ShowLeftPanel
        {
            get => XtSingleton<BehaviorSettings>.Instance.View.ShowLeftPanelInDialogs;
            set
            {
                if (value == ShowLeftPanel)
                {
                    return;
                }

                OnPropertyChanging(nameof(ShowLeftPanel));
                XtSingleton<BehaviorSettings>.Instance.View.ShowLeftPanelInDialogs = value;
                OnPropertyChanged(nameof(ShowLeftPanel));
            }
        }

        /// <summary>
        /// The comparison ignores case, so a change that only alters letter case (for example
        /// "Clip" to "CLIP") is ignored and the old casing stays. A null value throws.
        /// </summary>
        public string Title
        {
            get => _title;

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("Value can not be null");
                }

                if (string.Equals(_title, value, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                OnPropertyChanging(nameof(Title));
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        public IToolDefinition GetTool() => _tool;

        public void Dispose() 
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The IsDisposed guard makes repeated calls do nothing. Pages stay in the collection but
        /// are unsubscribed from statistics and disposed. CollectionChanged is detached first so
        /// PagesCollectionChanged no longer reacts to later changes.
        /// </summary>
        protected virtual void Dispose(bool disposing) 
        {
            if (IsDisposed)
            {
                return;
            }

            if (disposing)
            {
                foreach (var p in _params.OfType<INotifyPropertyChanged>()) 
                {
                    p.PropertyChanged -= OnParameterPropertyChanged;
                }

                Pages.CollectionChanged -= PagesCollectionChanged;

                foreach (var page in Pages) 
                {
                    page.StatisticsPropertyChanged -= PageStatisticsPropertyChanged;

                    page.Dispose();
                }
            }

            IsDisposed = true;
        }

        /// <summary>
        /// Context help starts hidden until a page toggles it.
        /// </summary>
        protected System.Windows.Visibility _showContextHelp = System.Windows.Visibility.Collapsed;

        public System.Windows.Visibility ShowContextHelp
        {
            get => _showContextHelp;
            set => SetProperty(ref _showContextHelp, value);
        }

        protected string _contextHelp = string.Empty;

        public string ContextHelp
        {
            get => _contextHelp;
            set => SetProperty(ref _contextHelp, value);
        }

        protected ParameterPageViewModel _lastClickedPage;
        /// <summary>
        /// Clicking the same page twice hides help and forgets the page. Example: A shows help, A
        /// again hides it, while A then B keeps it visible with B remembered. The ContextHelp text
        /// itself is not changed here.
        /// </summary>
        public void ToggleContextHelp(ParameterPageViewModel page)
        {
            if (_lastClickedPage != null && _lastClickedPage == page) 
            {
                ShowContextHelp = System.Windows.Visibility.Collapsed;
                _lastClickedPage = null;
                return;
            }

            ShowContextHelp = Visibility.Visible;
            _lastClickedPage = page;
        }

        /// <summary>
        /// True only when every page reports Complete; an empty Pages collection yields true.
        /// </summary>
        public virtual bool Complete
        {
            get 
            {
                if (Pages != null)
                {
                    return !Pages.Any(x => !x.Complete);
                }

                return true;
            }
        }

        /// <summary>
        /// True as soon as any page has errors; with no pages it is false.
        /// </summary>
        public override bool HasErrors 
        {
            get
            {
                if (Pages != null)
                {
                    return Pages.Any(x => x.HasErrors);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Joins the non-empty page warnings with newlines. For example, warnings "a", "" and "b"
        /// give "a" and "b" on two lines; with none the result is an empty string.
        /// </summary>
        public string Warning => string.Join(Environment.NewLine, Pages.Select(x => x.Warning).Where(x => !string.IsNullOrEmpty(x)));

        public override bool HasWarnings => Pages.Any(x => x.HasWarnings);

        /// <summary>
        /// Complete and HasErrors are computed and raise nothing on their own, so this must be
        /// called to refresh bindings after page errors change.
        /// </summary>
        public void OnErrorPropertyChange() 
        {
            OnPropertyChanged(nameof(Complete));
            OnPropertyChanged(nameof(HasErrors));
        }

        /// <summary>
        /// Same as OnErrorPropertyChange, but for the computed Warning and HasWarnings.
        /// </summary>
        public void OnWarningPropertyChange()
        {
            OnPropertyChanged(nameof(Warning));
            OnPropertyChanged(nameof(HasWarnings));
        }

        public bool CloseToolWindowOnRun { get; set; }

        protected ParameterPageViewModel _currentPage;

        public ParameterPageViewModel CurrentPage 
        {
            get => _currentPage;
            set => SetProperty(ref _currentPage, value);
        }

        /// <summary>
        /// Pages initialize one at a time in collection order, each awaited before the next.
        /// LoadUIValues runs last, so a derived restore sees fully initialized pages.
        /// </summary>
        public async Task Initialize()
        {
            foreach (var page in Pages) 
            {
                await page.Initialize();
            }

            LoadUIValues();
        }

        /// <summary>
        /// With no subscribers this does nothing.
        /// </summary>
        private void RaiseRequestClose()
        {
            if (RequestClose == null) 
            {
                return;
            }

            RequestClose(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only pages with IsHistoryEnabled are saved, one after another in page order.
        /// </summary>
        private async Task SaveToHistory() 
        {
            foreach (var page in Pages)
            {
                if (!page.IsHistoryEnabled)
                {
                    continue;
                }

                IHistoryViewModel historyPage = page;

                if (historyPage != null)
                {
                    await historyPage.SaveToHistory();
                }
            }
        }

        public void CancelToolExecution() 
        {
        }

        public void SendToBackground() 
        {
        }

        /// <summary>
        /// By default no confirmation is asked. An override returns true together with settings,
        /// whose Caption and ContinueOnAffirmativeButtonClick are read by Confirmed only when Item1
        /// is true.
        /// </summary>
        protected virtual System.Threading.Tasks.Task<Tuple<bool, ConfirmationDialogSettings>> NeedConfirmation(IToolDefinition tool, IParameterCollection parameters)
        {
            return System.Threading.Tasks.Task.FromResult(Tuple.Create(false, default(ConfirmationDialogSettings)));
        }

        /// <summary>
        /// Runs only after a Success result, before the result dialog is shown.
        /// </summary>
        protected virtual void SaveUIValues()
        {
        }

        /// <summary>
        /// Runs at the end of Initialize, once every page has initialized.
        /// </summary>
        protected virtual void LoadUIValues()
        {
        }

        /// <summary>
        /// Overrides should call the base method, otherwise ParameterPropertyChanged is no longer
        /// raised.
        /// </summary>
        protected virtual void OnParameterPropertyChanged(IParameter parameter, string parameterPropertyName)
        {
            if (ParameterPropertyChanged == null)
            {
                return;
            }

            ParameterPropertyChanged(parameter, parameterPropertyName);
        }

        /// <summary>
        /// Receives the effective tool and filtered parameters just before history is saved and the
        /// tool executes.
        /// </summary>
        protected virtual void OnRunTool(ToolParametersEventArgs e)
        {
        }

        /// <summary>
        /// Senders that are not IParameter are ignored.
        /// </summary>
        private void OnParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var parameter = sender as IParameter;
            if (parameter != null)
            {
                OnParameterPropertyChanged(parameter, e.PropertyName);
            }
        }

        private void InvokePagesOnPropertyChanged(string pagePropertyName)
        {
            foreach (var page in Pages)
            {
                page.OnPropertyChanged(pagePropertyName);
            }
        }

        /// <summary>
        /// GetRealTool may pick a different tool based on current parameter values, and a null
        /// result falls back to this tool. The parameters are then filtered by whichever tool was
        /// chosen. Report, confirmation and execution all use this pair.
        /// </summary>
        private void GetEffectiveToolAndParameters(out IToolDefinition tool, out IParameterCollection parameters)
        {
            tool = _tool.GetRealTool(_params);

            if (tool == null)
            {
                tool = _tool;
            }

            parameters = tool.FilterParameters(_params);
        }

        /// <summary>
        /// Pages are appended in argument order. CurrentPage then becomes the first page of the
        /// whole collection, not necessarily the first page passed here, and stays null if there
        /// are no pages.
        /// </summary>
        protected void AddPages(params ParameterPageViewModel[] pages)
        {
            for (int i = 0; i < pages.Length; i++) 
            {
                Pages.Add(pages[i]);
            }

            CurrentPage = Pages.FirstOrDefault();
        }

        /// <summary>
        /// Only changes that carry OldItems (remove or replace) are handled. A Clear raises Reset
        /// with null OldItems, so cleared pages are not disposed. Each old page must implement both
        /// IStatisticsViewModel and IDisposable, or the casts throw.
        /// </summary>
        private void PagesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) 
        {
            if (e.OldItems == null)
            {
                return;
            }

            foreach (IStatisticsViewModel page in e.OldItems) 
            {
                page.StatisticsPropertyChanged -= PageStatisticsPropertyChanged;
                ((IDisposable)page).Dispose();
            }
        }

        /// <summary>
        /// A value from the page overwrites the statistic, while a null value increments a counter.
        /// Both are keyed by this tool's Name, not by the effective tool.
        /// </summary>
        protected virtual void PageStatisticsPropertyChanged(object sender, StatEventArgs e)
        {
            if (e.PropertyValue != null)
            {
                StatisticsManager.SetValue(_tool.Name, e.PropertyType, e.PropertyValue);
            }
            else 
            {
                StatisticsManager.IncreaseValue(_tool.Name, e.PropertyType);
            }
        }

        /// <summary>
        /// When false, no progress dialog or cancel tracker is set up.
        /// </summary>
        protected virtual bool RunWithProgress => true;

        /// <summary>
        /// When false, the success dialog is skipped but the close request is still raised.
        /// </summary>
        protected virtual bool ConfirmSuccess => true;

        /// <summary>
        /// When false, the cancel message is skipped but the close request is still raised.
        /// </summary>
        protected virtual bool ConfirmCancel => true;

        /// <summary>
        /// Passed to the success dialog together with OpenOutputFolders.
        /// </summary>
        public virtual bool RequestOpenOutputFolder => true;

        ICommand _hideContextHelpCommand;
        public ICommand HideContextHelpCommand
        {
            get
            {
                if (_hideContextHelpCommand == null)
                {
                    // Clearing the remembered page means the next ToggleContextHelp on any page
                    // shows help again.
                    _hideContextHelpCommand = new RelayCommand(_ =>
                    {
                        _lastClickedPage = null;
                        ShowContextHelp = Visibility.Collapsed;
                    });
                }
                return _hideContextHelpCommand;
            }
        }

        ICommand _runToolCommand;
        public ICommand RunToolCommand 
        {
            get 
            {
                if (_runToolCommand == null) 
                {
                    _runToolCommand = new RelayCommand(async _ =>
                    {
                        await RunTool();
                    });
                }
                return _runToolCommand;
            }
        }

        /// <summary>
        /// _isToolRunning blocks re-entry while earlier awaits are pending, so a second invocation
        /// returns immediately. Every early return and the normal end reset the flag. Steps run in
        /// order: errors, completeness, confirmation, execution, result dialog.
        /// </summary>
        private async Task RunTool()
        {
            if (_isToolRunning)
            {
                return;
            }

            _isToolRunning = true;

            ProgressDialogController progressController = null;

            string errorMessage = null;

            try
            {
                if (!await IsValid())
                {
                    _isToolRunning = false;
                    return;
                }

                if (!await Completed()) 
                {
                    _isToolRunning = false;
                    return;
                }

                if (!await Confirmed())
                {
                    _isToolRunning = false;
                    return;
                }

                try
                {
                    if (RunWithProgress)
                    {
                        // The dialog is indeterminate. A MahappCancelTracker around it is
                        // published through the StoreHolder singleton for the run, and the inner
                        // finally clears it even when execution throws.
                        progressController = await DialogCoordinator.Instance.ShowProgressDialog(this, string.Format(Strings.PleaseWaitAMomentMessage, Title), null);

                        progressController.SetIndeterminate();
                        XtSingleton<StoreHolder>.Instance.Store = new MahappCancelTracker(progressController);
                    }

                    var result = await ExecuteTool();

                    if (result.Status == ToolResult.Success)
                    {
                        SaveUIValues();
                        ExecutionResultLogger.SaveResult(result);
                    }

                    // The progress dialog is closed before VerifyResult, so the result dialogs
                    // appear only after it is gone.
                    if (progressController != null && progressController.IsOpen)
                    {
                        await progressController.CloseAsync();
                    }

                    await VerifyResult(result);
                }
                finally
                {
                    XtSingleton<StoreHolder>.Instance.Store = null;
                }
            }
            catch (Exception ex)
            {
                // An exception from any step, including the dialogs and VerifyResult, is logged
                // here. Its message is then shown in an error dialog that offers ReportCommand.
                Log.Error(ex, Strings.ErrorRunningTool, Title);
                errorMessage = ex.Message;
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                var title = Strings.ErrorTitle;
                var message = string.Format(Strings.ToolExecutionFailedMessage, errorMessage);

                await DialogCoordinator.Instance.ShowErrorMessageAsync(this, title, message, ReportCommand, null);
            }

            _isToolRunning = false;
        }

        /// <summary>
        /// Each page with a non-blank Error adds a line "Title  - error". For example, page "Input"
        /// with error "Missing file" gives "Input  - Missing file". With no errors this returns
        /// true and shows no dialog.
        /// </summary>
        private async Task<bool> IsValid()
        {
            var errorText = new StringBuilder();

            foreach (var page in Pages)
            {
                var pageError = page.Error;

                if (!string.IsNullOrWhiteSpace(pageError))
                {
                    errorText.Append(page.Title).Append("  - ").Append(pageError).AppendLine();
                }
            }

            if (errorText.Length == 0)
            {
                return true;
            }

            var title = Strings.ValidationErrorTitle;
            var message = errorText.ToString();

            await DialogCoordinator.Instance.ShowMessageAsync(this, title, message, MessageDialogStyle.Affirmative, null);
            return false;
        }

        /// <summary>
        /// Lists the titles of incomplete pages. An options page lists its incomplete sub-pages
        /// instead of its own title; for example, sub-pages "Fields" and "Filter" appear as two
        /// lines.
        /// </summary>
        private async Task<bool> Completed()
        {
            if (Complete)
            {
                return true;
            }

            var problemsText = new StringBuilder();

            foreach (var page in Pages.Where(x => !x.Complete))
            {
                if (page is OptionsPageViewModel optionsPage)
                {
                    foreach (var subPage in optionsPage.SubPages.Where(x => !x.Complete))
                    {
                        problemsText.AppendLine(subPage.Title);
                    }

                    continue;
                }

                problemsText.AppendLine(page.Title);
            }

            var title = Strings.SettingWarningTitle;

            var message = problemsText.ToString();

            await DialogCoordinator.Instance.ShowMessageAsync(this, title, message, MessageDialogStyle.Affirmative, null);

            return false;
        }

        /// <summary>
        /// A null caption falls back to Title. The run continues only when the dialog result
        /// matches the configured button: Affirmative when ContinueOnAffirmativeButtonClick is
        /// true, Negative otherwise.
        /// </summary>
        private async Task<bool> Confirmed()
        {
            GetEffectiveToolAndParameters(out var tool, out var parameters);

            var confirmation = await NeedConfirmation(tool, parameters);

            if (!confirmation.Item1)
            {
                return true;
            }

            var title = confirmation.Item2.Caption;

            if (title == null) 
            {
                title = Title;
            }

            var defaultRes = confirmation.Item2.ContinueOnAffirmativeButtonClick ? MessageDialogResult.Affirmative : MessageDialogResult.Negative;

            var res = await DialogCoordinator.Instance.ShowConfirmationDialogAsync(this, title, confirmation.Item2);

            return res == defaultRes;
        }

        private bool _isToolRunning;

        /// <summary>
        /// Skips validation, confirmation and the progress dialog. History is saved before
        /// execution, so it is kept even when execution fails. The ProgressTracker is disposed once
        /// the awaited execution completes.
        /// </summary>
        public async Task<ExecutionResult> ExecuteTool() 
        {
            GetEffectiveToolAndParameters(out var tool, out var parameters);

            OnRunTool(new ToolParametersEventArgs(tool, parameters));

            await SaveToHistory();

            using (var context = new ProgressTracker())
            {
                return await tool.ExecuteAsync(parameters, context, null);
            }
        }

        /// <summary>
        /// Success and Cancel raise RequestClose, while Failure keeps the dialog open with the
        /// report option. An unknown status throws, and RunTool's catch handles it.
        /// </summary>
        private async Task VerifyResult(ExecutionResult result)
        {
            var messages = result.Messages;
            var elapsedTime = GetElapsedTimeMessage(result.Elapsed);

            switch (result.Status)
            {
                case ToolResult.Success:
                    var successTitle = Strings.SuccessText;
                    // Warnings take precedence over plain messages. A non-empty message is then
                    // separated from the elapsed time by a blank line.
                    var successMessage = messages.HasWarnings ? messages.BuildWarning() : messages.HasMessages ? messages.BuildMessage() : "";

                    if (!string.IsNullOrEmpty(successMessage))
                    {
                        successMessage = string.Concat(successMessage, Environment.NewLine, Environment.NewLine);
                    }

                    successMessage = string.Concat(successMessage, elapsedTime);
                    Log.Info(elapsedTime);

                    if (ConfirmSuccess)
                    {
                        await DialogCoordinator.Instance.ShowToolSuccessDialogAsync(this, _tool.Name, successTitle, successMessage, RequestOpenOutputFolder, OpenOutputFolders);
                    }

                    RaiseRequestClose();
                    break;

                case ToolResult.Cancel:
                    var cancelTitle = Strings.ConfirmCancelTitle;
                    var cancelMessage = Strings.ConfirmCancelMessage;

                    if (ConfirmCancel)
                    {
                        await DialogCoordinator.Instance.ShowMessageAsync(this, cancelTitle, cancelMessage, MessageDialogStyle.Affirmative, null);
                    }

                    RaiseRequestClose();
                    break;

                case ToolResult.Failure:
                    Log.Error("", Title);
                    Log.Info(elapsedTime);

                    var errorTitle = Strings.ErrorTitle;
                    var errorMessage = string.Concat(messages.BuildError(), Environment.NewLine, Environment.NewLine, elapsedTime);

                    await DialogCoordinator.Instance.ShowErrorMessageAsync(this, errorTitle, errorMessage, ReportCommand, null);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// For each output dataset, a load path is chosen from the runtime type of the first
        /// parameter and the shape of the dataset. The first matching branch loads it through
        /// SourceLoader and moves to the next dataset; otherwise the dataset path is loaded
        /// unchanged.
        /// </summary>
        private async Task OpenOutputFolders()
        {
            foreach (var dataset in await GetOutputDatasets())
            {
                var folder = string.Empty;

                if (_params.FirstOrDefault().GetType().Name == "")
                {
                    if (Directory.Exists(dataset) && !dataset.EndsWith("", StringComparison.OrdinalIgnoreCase))
                    {
                        var fileName = _params.Where(p => p.Name == "").FirstOrDefault().ValueAsText;
                        folder = Directory.GetFiles(dataset, fileName + "").FirstOrDefault();
                        SourceLoader.Load(folder);
                        continue;
                    }
                }

                if (_params.FirstOrDefault().GetType().Name == "")
                {
                    if (Path.GetExtension(dataset) == "")
                    {
                        var directory = Path.GetDirectoryName(dataset);
                        var name = Path.GetFileNameWithoutExtension(dataset);
                        folder = Directory.GetFiles(directory, name + "").FirstOrDefault();
                        SourceLoader.Load(folder);
                        continue;
                    }
                }

                if (_params.FirstOrDefault().GetType().Name == "")
                {
                    if (Directory.Exists(dataset) && !dataset.EndsWith("", StringComparison.OrdinalIgnoreCase))
                    {
                        var geometryParameter = _params.Where(p => p.Name == "").FirstOrDefault() as EnumChoiceParameter<GPXGeometryTypes>;
                        var geometryType = geometryParameter.DisplayNames.FirstOrDefault();
                        folder = Path.Combine(dataset, geometryType.Value + "");
                        SourceLoader.Load(folder);
                        continue;
                    }
                }

                folder = dataset;
                SourceLoader.Load(folder);
            }
        }

        /// <summary>
        /// Collects the text of non-empty output parameters. Only when there are none does it fall
        /// back to the first entry of the first SourceItemList parameter, and it returns an empty
        /// list if that is absent too.
        /// </summary>
        private async Task<List<string>> GetOutputDatasets()
        {
            var datasets = new List<string>();

            var outputParameters = _params
                .Where(p => p.Direction == ParameterDirection.Output || p.Name == "")
                .Where(p => !p.IsEmpty2);

            datasets.AddRange(outputParameters.Select(p => p.ValueAsText));

            if (datasets.Count == 0)
            {
                var sourceList = _params.OfType<SourceItemList>().FirstOrDefault();

                if (sourceList?.FirstEntry != null)
                {
                    datasets.Add(await sourceList.FirstEntry.GetTextAsync());
                }
            }

            return datasets;
        }

        /// <summary>
        /// Without an elapsed time this returns an empty string, so the result messages get no time
        /// suffix.
        /// </summary>
        private static string GetElapsedTimeMessage(TimeSpan? elapsed)
        {
            if (!elapsed.HasValue)
            {
                return "";
            }

            return string.Concat("", elapsed.Value.ToString(""));
        }

        /// <summary>
        /// The options shown by the view: built in the constructor, with a VideoOption appended
        /// later by CheckVideoOption when a URL resolves.
        /// </summary>
        public ObservableCollection<IOption> Options { get; }

        /// <summary>
        /// Records a HelpGeneral statistic under the tool name before opening help for HelpId.
        /// </summary>
        public void ShowHelp()
        {
            StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.HelpGeneral);

            LocalizedHelpProvider.Instance.ShowHelp(null, _tool.HelpId);
        }
    }
}
