/*
 * Drives a search tool from the UI: after Initialize wraps the tool's Datasets and Folders in two
 * source editors, the search command validates both and then starts the tool's search, or cancels
 * it if one is running. The tool raises ItemFound for each match, which is wrapped and added to
 * Result on the dispatcher, and SearchFinished, which resets the search flags and shows a summary
 * dialog. Rows can be opened, removed, cleared or saved through the tool. Initialize must complete
 * before searching or disposing, since Datasets and Folders stay null until then, and Dispose
 * detaches the tool's events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.History;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.FindProjects;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.UI.Common.Options;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.Tools.FindProjects
{
    public sealed class FindProjectsViewModel : BaseViewModel, IHelp, IDisposable
    {
        private readonly FindProjectsTool _tool;
        /// <summary>
        /// Exposed as SelectedResult for the view's current selection; Open, OpenLocation and
        /// Remove read it.
        /// </summary>
        private readonly ObservableCollection<SearchResultViewModel> _selectedResult = new ObservableCollection<SearchResultViewModel>();
        private ICommand _openCommand;
        private ICommand _openLocationCommand;
        private ICommand _removeCommand;
        private ICommand _clearCommand;
        private bool _searching;
        /// <summary>
        /// Starts true; Search sets it false to block re-entry. It becomes true again after
        /// StartSearching returns, or, on the cancel path, only when OnSearchFinished runs.
        /// </summary>
        private bool _canChangeSearchState = true;
        private ICommand _search;
        private ICommand _saveResultCommand;
        private bool _disposed;

        /// <summary>
        /// Handlers attached here are removed only in Dispose, so until then the tool holds a
        /// reference to this view model.
        /// </summary>
        public FindProjectsViewModel(FindProjectsTool tool)
        {
            _tool = tool;
            _tool.ItemFound += OnItemFound;
            _tool.SearchFinished += OnSearchFinished;
        }

        /// <summary>
        /// The editors are built only after the tool's Initialize completes, so until then Datasets
        /// and Folders are null and IsValid, IsCompleted and Dispose would fail on them.
        /// </summary>
        public async System.Threading.Tasks.Task Initialize()
        {
            await _tool.Initialize();

            Datasets = new DataSourcesViewModel(_tool.Datasets)
            {
                Caption = Resources.Datasets_Caption,
                Description = Resources.SelectDatasets_Description,
                Watermark = Resources.SelectDatasets_Watermark,
                AddPathDescription = Resources.SelectDatasets_Add,
                RemoveDescription = Resources.SelectDatasets_Remove,
                ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy,
                ComponentName = _tool.Name
            };

            // Differs from the Datasets editor by SelectFolders and by the statistics property it
            // reports.
            Folders = new DataSourcesViewModel(_tool.Folders)
            {
                Caption = Resources.Folders_Caption,
                Description = Resources.SelectFolders_Description,
                Watermark = Resources.SelectFolders_Watermark,
                AddPathDescription = Resources.SelectFolders_Add,
                RemoveDescription = Resources.SelectFolders_Remove,
                SelectFolders = true,
                ChangedByStatisticsProperty = StatisticsPropertyType.SearchFoldersChangedBy,
                ComponentName = _tool.Name
            };
        }

        public string Name => _tool.Name;

        public string Title => _tool.Title;

        public DataSourcesViewModel Datasets { get; private set; }

        public DataSourcesViewModel Folders { get; private set; }

        /// <summary>
        /// Mirrors _tool.SearchResults: rows are added only by AddItem, and Remove and Clear update
        /// both collections so they stay in step.
        /// </summary>
        public ObservableCollection<SearchResultViewModel> Result { get; } = new ObservableCollection<SearchResultViewModel>();

        public IList<SearchResultViewModel> SelectedResult => _selectedResult;

        #region Open

        public ICommand OpenCommand => _openCommand ??= new RelayCommand2(_ => Open());

        private void Open()
        {
            try
            {
                // Only the first selected row is used; any exception, including one from an empty
                // selection leaving path null, is swallowed. UseShellExecute lets the shell open
                // the path with its associated application.
                string path = SelectedResult.FirstOrDefault()?.Path;
                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            }
            catch
            {
            }
        }

        #endregion

        #region OpenLocation

        public ICommand OpenLocationCommand => _openLocationCommand ??= new RelayCommand2(_ => OpenLocation());

        private void OpenLocation()
        {
            try
            {
                // Same first-row rule as Open; any failure from SourceLoader is ignored.
                string path = SelectedResult.FirstOrDefault()?.Path;
                SourceLoader.Load(path);
            }
            catch
            {
            }
        }

        #endregion

        #region Remove

        public ICommand RemoveCommand => _removeCommand ??= new RelayCommand2(_ => Remove());

        private void Remove()
        {
            // Copied first so the loop does not enumerate the selection while removals from Result
            // can change it.
            List<SearchResultViewModel> selected = SelectedResult.ToList();
            foreach (SearchResultViewModel vm in selected)
            {
                _tool.SearchResults.Remove(vm.Model);
                Result.Remove(vm);
            }
            
            // CanSaveResult is derived from Result.Count and has no setter, so its change is
            // announced by hand after every change to Result.
            OnPropertyChanged(nameof(CanSaveResult));
        }

        #endregion

        #region Clear

        public ICommand ClearCommand => _clearCommand ??= new RelayCommand2(_ => Clear());

        private void Clear()
        {
            _tool.SearchResults.Clear();
            Result.Clear();
            OnPropertyChanged(nameof(CanSaveResult));
        }

        #endregion

        #region Searching

        public bool Searching
        {
            set
            {
                // The caption depends on _searching, so it is announced only when the value
                // actually changes.
                if (!SetProperty(ref _searching, value)) return;
                OnPropertyChanged(nameof(SearchCommandCaption));
            }
            get => _searching;
        }

        public string SearchCommandCaption => _searching ? Resources.Search_Stop_Caption : Resources.Search_Start_Caption;

        public bool CanChangeSearchState
        {
            set => SetProperty(ref _canChangeSearchState, value);
            get => _canChangeSearchState;
        }

        #endregion

        #region SearchCommand

        public ICommand SearchCommand => _search ??= new RelayCommand2(async _ => await Search());

        /// <summary>
        /// The same command toggles: idle starts a search, running cancels it. Error checks come
        /// before the emptiness check, and the state guard comes after both because they await
        /// dialogs.
        /// </summary>
        private async Task Search()
        {
            if (!await IsValid()) return;

            if (!await IsCompleted()) return;

            // Drops a click that arrives while a start or cancel is still settling.
            if (!CanChangeSearchState) return;

            CanChangeSearchState = false;

            if (!Searching)
            {
                StartSearching();
            }
            else
            {
                CancelSearching();
            }
        }

        private async Task<bool> IsValid()
        {
            // Builds one block per source with errors: its caption, each error on its own line,
            // then a blank line; Trim removes the trailing blank. Example: Folders with errors a
            // and b gives "Folders caption", "a", "b".
            DataSourcesViewModel[] sources = new[] { Datasets, Folders };

            StringBuilder sb = new StringBuilder();
            foreach (var ds in sources)
            {
                string[] errors = ds.Errors;
                if (errors.Length == 0) continue;
                sb.AppendLine(ds.Caption).AppendLine(string.Join(Environment.NewLine, errors)).AppendLine();
            }

            if (sb.Length == 0) return true;

            string message = Resources.Message_Validation_DataSourcesInvalid;
            string text = sb.ToString().Trim();
            
            await DialogCoordinator.Instance.ShowMessageAsync(this, message, text, MessageDialogStyle.Affirmative, null);
            return false;
        }

        /// <summary>
        /// Checks that every data source has been specified.
        /// </summary>
        private async Task<bool> IsCompleted()
        {
            DataSourcesViewModel[] sources = new[] { Datasets, Folders };

            StringBuilder sb = new StringBuilder();
            // Lists the caption of each source whose Completed is false, one per line.
            foreach (string caption in sources.Where(x => !x.Completed).Select(x => x.Caption))
            {
                sb.AppendLine(caption);
            }

            if (sb.Length == 0) return true;

            string message = Resources.Message_Validation_DataSourcesEmpty;
            string text = sb.ToString().Trim();

            await DialogCoordinator.Instance.ShowMessageAsync(this, message, text, MessageDialogStyle.Affirmative, null);
            return false;
        }

        private void StartSearching()
        {
            // The caption flips to stop before the old rows are cleared and the tool starts;
            // re-enabling afterwards lets the next click cancel.
            Searching = true;
            Clear();
            _tool.Search();
            CanChangeSearchState = true;
        }

        #endregion
        
        private void OnItemFound(object sender, DatasetMapping item)
        {
            AddItem(item);
        }

        private void AddItem(DatasetMapping item)
        {
            var vm = new SearchResultViewModel(item);
            // Invoke runs the add on the UI dispatcher whatever thread raised ItemFound, and
            // blocks that thread until the row is added.
            Application.Current.Dispatcher.Invoke(() => Result.Add(vm));
        }
        
        private void CancelSearching()
        {
            // A no-op when idle, so ConfirmClosing can call it safely.
            if (!Searching) return;
            _tool.Cancel();
        }

        /// <summary>
        /// Flags are reset before any await so the command is usable again even while the summary
        /// dialog is open; the hide call is started but not awaited.
        /// </summary>
        private async void OnSearchFinished(object _, ExecutionResultEventArgs2 args)
        {
            OnPropertyChanged(nameof(CanSaveResult));
            Searching = false;
            CanChangeSearchState = true;
            _ = DialogCoordinator.Instance.HideMetroDialogAsync(this);
            ExecutionResult result = args.Result;
            await VerifyResult(result);
        }

        private async Task VerifyResult(ExecutionResult result)
        {
            // Success and Cancel both report the number found; Failure shows the result's error
            // messages; any other status shows no dialog.
            ToolResult action = result.Status;
            TimeSpan? elapsed = result.Elapsed;
            
            if (action == ToolResult.Success)
            {
                string caption = Resources.SearchCompleted_Success;
                string message = BuildMessage(GetProjectsFoundMessage(), elapsed);
                await DialogCoordinator.Instance.ShowMessageAsync(this, caption, message, MessageDialogStyle.Affirmative, null);
            }
            else if (action == ToolResult.Cancel)
            {
                string caption = Resources.SearchCompleted_Cancel;
                string message = BuildMessage(GetProjectsFoundMessage(), elapsed);
                await DialogCoordinator.Instance.ShowMessageAsync(this, caption, message, MessageDialogStyle.Affirmative, null);
            }
            else if (action == ToolResult.Failure)
            {
                string caption = Resources.SearchCompleted_Error;
                string message = BuildMessage(result.Messages.BuildError(), elapsed);
                await DialogCoordinator.Instance.ShowErrorMessageAsync(this, caption, message, null, null);
            }
        }
        
        private string GetProjectsFoundMessage()
        {
            var rows = Result;
            // Counts distinct paths, so rows sharing a path count once. Example: three rows, two
            // with the same path, give 2.
            var total = rows.Select(x => x.Model.SearchResult.Path).Distinct().Count();

            if (total <= 0) return Resources.SearchCompleted_NothingFound;

            var message = string.Format(Resources.SearchCompleted_ProjectsFound, total);
            return message;
        }

        private static string BuildMessage(string message, TimeSpan? elapsed)
        {
            // Produces the message, a blank line, then the elapsed time as hh:mm:ss, for example
            // 01:02:05, or nothing when elapsed is null.
            StringBuilder builder = new StringBuilder().Append(message).AppendLine().AppendLine();

            var suffix = elapsed.HasValue ? string.Format(Resources.SearchCompleted_ElapsedTime, elapsed.Value.ToString(@"hh\:mm\:ss")) : string.Empty;
            return builder.Append(suffix).ToString();
        }

        #region Saving result

        /// <summary>
        /// True whenever at least one row is listed.
        /// </summary>
        public bool CanSaveResult => Result.Count > 0;

        public ICommand SaveResultCommand => _saveResultCommand ??= new RelayCommand2(async _ =>
        {
            // Does nothing with no rows, since the command itself has no enable check.
            if (!CanSaveResult) return;

            var settings = new FileDialogSettings();
            settings.Filter = Resources.SaveResult_Filter;

            bool result = DialogCoordinator.Instance.ShowSaveFileDialog(this, Resources.SaveResult_Caption, settings);

            if (!result) return;

            try
            {
                // Column captions in order: project name, map, path, created, modified, accessed,
                // size.
                List<string> header = new List<string>() { Resources.Result_Column_ProjectName, Resources.Result_Column_Map, Resources.Result_Column_Path, Resources.Result_Column_Created, Resources.Result_Column_Modified, Resources.Result_Column_Accessed, Resources.Result_Column_Size }; 

                _tool.SaveToFile(settings.FileName, header);
            }
            catch (Exception ex)
            {
                // Save failures are logged and shown in an error dialog instead of propagating out
                // of the command.
                Log.Error(ex);
                await DialogCoordinator.Instance.ShowErrorMessageAsync(this, Resources.SaveResult_Caption, Resources.SaveResult_Error, null, null);
            }
        });

        #endregion

        #region Closing event

        /// <summary>
        /// Confirm closing window
        /// </summary>
        public async Task<bool> ConfirmClosing()
        {
            // Closing proceeds without asking when idle; while searching, a Negative answer keeps
            // the window open and any other answer cancels the search and allows closing.
            if (!Searching) return true;

            var settings = new ConfirmationDialogSettings();
            settings.Question = Resources.ConfirmClosing;
            var result = await DialogCoordinator.Instance.ShowConfirmationDialogAsync(this, Title, settings);
            if (result == MessageDialogResult.Negative) return false;
            
            CancelSearching();
            return true;
        }

        #endregion

        #region Help

        public void ShowHelp()
        {
            // Records a help-use statistic under the tool's name before showing help for its
            // HelpId.
            StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.HelpGeneral);
            LocalizedHelpProvider.Instance.ShowHelp(null, _tool.HelpId);
        }

        #endregion

        #region Disposing

        public void Dispose()
        {
            // Repeated calls return early; the tool itself is not disposed, only the two source
            // editors and the event links.
            if (_disposed) return;

            _tool.ItemFound -= OnItemFound;
            _tool.SearchFinished -= OnSearchFinished;

            Datasets.Dispose();
            Folders.Dispose();

            _disposed = true;
        }

        #endregion
    }
}
