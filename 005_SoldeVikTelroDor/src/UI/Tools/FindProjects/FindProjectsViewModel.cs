using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
        private readonly ObservableCollection<SearchResultViewModel> _selectedResult = new ObservableCollection<SearchResultViewModel>();
        private ICommand _openCommand;
        private ICommand _openLocationCommand;
        private ICommand _removeCommand;
        private ICommand _clearCommand;
        private bool _searching;
        private bool _canChangeSearchState = true;
        private ICommand _search;
        private ICommand _saveResultCommand;
        private bool _disposed;

        public async System.Threading.Tasks.Task Initialize()
        {
            await _tool.Initialize();

            Datasets = new DataSourcesViewModel(_tool.Datasets)
            {
                Caption = Resources.FindProjects_Datasets_Caption,
                Description = Resources.FindProjects_Datasets_Description,
                Hint = Resources.FindProjects_Datasets_Hint,
                AddCommandToolTip = Resources.FindProjects_Datasets_AddToolTip,
                RemoveCommandToolTip = Resources.FindProjects_Datasets_RemoveToolTip,
                ClearCommandToolTip = Resources.FindProjects_Datasets_ClearToolTip,
                StatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
            };

            Folders = new DataSourcesViewModel(_tool.Folders)
            {
                Caption = Resources.FindProjects_Folders_Caption,
                Description = Resources.FindProjects_Folders_Description,
                Hint = Resources.FindProjects_Folders_Hint,
                AddCommandToolTip = Resources.FindProjects_Folders_AddToolTip,
                RemoveCommandToolTip = Resources.FindProjects_Folders_RemoveToolTip,
                ClearCommandToolTip = Resources.FindProjects_Folders_ClearToolTip,
                SelectFolders = true,
                AllowFiles = false,
                StatisticsProperty = StatisticsPropertyType.SearchFoldersChangedBy
            };
        }

        public string Name => _tool.Name;

        public string Title => _tool.Title;

        public DataSourcesViewModel Datasets { get; private set; }

        public DataSourcesViewModel Folders { get; private set; }

        public ObservableCollection<SearchResultViewModel> Result { get; } = new ObservableCollection<SearchResultViewModel>();

        public IList<SearchResultViewModel> SelectedResult => _selectedResult;

        #region Open

        public ICommand OpenCommand => _openCommand ??= new RelayCommand(_ => Open());

        private void Open()
        {
            try
            {
                string path = SelectedResult.FirstOrDefault()?.Path;
                path.Open();
            }
            catch
            {
            }
        }

        #endregion

        #region OpenLocation

        public ICommand OpenLocationCommand => _openLocationCommand ??= new RelayCommand(_ => OpenLocation());

        private void OpenLocation()
        {
            try
            {
                string path = SelectedResult.FirstOrDefault()?.Path;
                path.OpenLocation();
            }
            catch
            {
            }
        }

        #endregion

        #region Remove

        public ICommand RemoveCommand => _removeCommand ??= new RelayCommand(_ => Remove());

        private void Remove()
        {
            List<SearchResultViewModel> selected = SelectedResult.ToList();
            foreach (SearchResultViewModel vm in selected)
            {
                _tool.Result.Remove(vm.Model);
                Result.Remove(vm);
            }
            
            OnPropertyChanged(nameof(CanSaveResult));
        }

        #endregion

        #region Clear

        public ICommand ClearCommand => _clearCommand ??= new RelayCommand(_ => Clear());

        private void Clear()
        {
            _tool.Result.Clear();
            Result.Clear();
            OnPropertyChanged(nameof(CanSaveResult));
        }

        #endregion

        #region Searching

        public bool Searching
        {
            set
            {
                if (!SetProperty(ref _searching, value)) return;
                OnPropertyChanged(nameof(SearchCommandCaption));
            }
            get => _searching;
        }

        public string SearchCommandCaption => _searching ? Resources.Search_Stop : Resources.Search_Start;

        public bool CanChangeSearchState
        {
            set => SetProperty(ref _canChangeSearchState, value);
            get => _canChangeSearchState;
        }

        #endregion

        #region SearchCommand

        public ICommand SearchCommand => _search ??= new RelayCommand(async _ => await Search());

        private async Task Search()
        {
            if (!await IsValid()) return;

            if (!await IsCompleted()) return;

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
            DataSourcesViewModel[] sources = new[] { Datasets, Folders };

            StringBuilder sb = new StringBuilder();
            foreach (var ds in sources)
            {
                string[] errors = ds.GetErrors();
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
            foreach (string caption in sources.Where(x => !x.HasSources).Select(x => x.Caption))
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
            Application.Current.Dispatcher.Invoke(() => Result.Add(vm));
        }
        
        private void CancelSearching()
        {
            if (!Searching) return;
            _tool.Cancel();
        }

        private async void OnSearchFinished(object _, ExecutionResultEventArgs2 args)
        {
            OnPropertyChanged(nameof(CanSaveResult));
            Searching = false;
            CanChangeSearchState = true;
            _ = DialogCoordinator.Instance.CloseProgressDialogAsync(this);
            ExecutionResult result = args.Result;
            await VerifyResult(result);
        }

        private async Task VerifyResult(ExecutionResult result)
        {
            ToolResult action = result.Result;
            TimeSpan? elapsed = result.Duration;
            
            if (action == ToolResult.Success)
            {
                string caption = Resources.ExecutionResult_Caption_Success;
                string message = BuildMessage(GetProjectsFoundMessage(), elapsed);
                await DialogCoordinator.Instance.ShowMessageAsync(this, caption, message, MessageDialogStyle.Affirmative, null);
            }
            else if (action == ToolResult.Cancel)
            {
                string caption = Resources.ExecutionResult_Caption_Canceled;
                string message = BuildMessage(GetProjectsFoundMessage(), elapsed);
                await DialogCoordinator.Instance.ShowMessageAsync(this, caption, message, MessageDialogStyle.Affirmative, null);
            }
            else if (action == ToolResult.Failure)
            {
                string caption = Resources.ExecutionResult_Caption_Error;
                string message = BuildMessage(result.Error.Message, elapsed);
                await DialogCoordinator.Instance.ShowErrorAsync(this, caption, message, null, null);
            }
        }
        
        private string GetProjectsFoundMessage()
        {
            var rows = Result;
            var total = rows.Select(x => x.Model.File).Distinct().Count();

            if (total <= 0) return Resources.FindUniqueValues_NothingFound;

            var message = string.Format(Resources.FindUniqueValues_Found, total);
            return message;
        }

        private static string BuildMessage(string message, TimeSpan? elapsed)
        {
            StringBuilder builder = new StringBuilder().Append(message).AppendLine().AppendLine();

            var suffix = elapsed.HasValue ? string.Format(Resources.ExecutionResult_Duration, elapsed.Value.ToString(@"hh\:mm\:ss")) : string.Empty;
            return builder.Append(suffix).ToString();
        }

        #region Saving result

        public bool CanSaveResult => Result.Count > 0;

        public ICommand SaveResultCommand => _saveResultCommand ??= new RelayCommand(async _ =>
        {
            if (!CanSaveResult) return;

            var settings = new FileDialogSettings();
            settings.Filter = Resources.Filter_TxtFiles;
            settings.Title = Resources.Save_ResultTitle;

            bool result = DialogCoordinator.Instance.SaveFileDialog(this, null, settings);

            if (!result) return;

            try
            {
                List<string> header = new List<string>() { Resources.SearchResultListViewItem_Column_Path, Resources.SearchResultListViewItem_Column_Created, Resources.SearchResultListViewItem_Column_Modified, Resources.SearchResultListViewItem_Column_Size, Resources.SearchResultListViewItem_Column_HashSum, Resources.SearchResultListViewItem_Column_Description, Resources.SearchResultListViewItem_Column_Edit }; 

                _tool.Save(settings.FileName, header);
            }
            catch (Exception ex)
            {
                General.Exception(ex);
                await DialogCoordinator.Instance.ShowErrorAsync(this, Resources.MessageBox_ErrorCaption, Resources.Save_ResultFailed, null, null);
            }
        });

        #endregion

        #region Closing event

        /// <summary>
        /// Confirm closing window
        /// </summary>
        public async Task<bool> ConfirmClosing()
        {
            if (!Searching) return true;

            var settings = new ConfirmationDialogSettings();
            settings.Message = Resources.Message_CancelSearch;
            var result = await DialogCoordinator.Instance.ShowConfirmationAsync(this, Title, settings);
            if (result == MessageDialogResult.Negative) return false;
            
            CancelSearching();
            return true;
        }

        #endregion

        #region Help

        public void ShowHelp()
        {
            ToolStatistics.RecordUse(_tool.Name, StatisticsPropertyType.HelpGeneral);
            HelpProvider.Instance.ShowHelp(null, _tool.HelpTopic);
        }

        #endregion

        #region Disposing

        public void Dispose()
        {
            if (_disposed) return;

            _tool.ToolMessages -= OnItemFound;
            _tool.SearchFinished -= OnSearchFinished;

            Datasets.Dispose();
            Folders.Dispose();

            _disposed = true;
        }

        #endregion
    }
}
