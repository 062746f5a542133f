/*
 * View model behind the data source manager window: it wraps a DataSourceManagerTool and a
 * DSMTocVM built from the given layers, and exposes commands to select elements, run per-element
 * actions over the selection, apply replacements, load or save schemes, and close the window.
 * Applying collects the DataSourceReplacements of selected non-group elements whose second item
 * has a value and passes them to the tool's ExecuteApplyCommand. The Ok command, the window's
 * closing event (ClosingCommand) and the close-while-searching dialog all end in CloseToolWindow.
 * CloseToolWindow sets a flag so that ClosingCommand lets the close it triggers go through. Toc
 * property changes are forwarded and followed by a full refresh, and each command is created on
 * first access and cached.
 */
using ArcGIS.Desktop.Framework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Tools.DataSourceManager;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Options;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using DsmResource = SoldeVik.TelroDor.Tools.Resources.Resource;

namespace SoldeVik.TelroDor.UI.ViewModels.DataSourceManager
{
    /// <summary>
    /// Run results and per-command counters are recorded in StatisticsManager under the tool's
    /// Name, and error dialogs are shown either through the window or through the dialog
    /// coordinator with this instance as context.
    /// </summary>
    public sealed class DSMToolViewModel : BaseViewModel, IHelp, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Set on the first Dispose call so that later calls return without disposing Toc again.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// Set once in the constructor; supplies the dialogs, scheme loading, the apply operation,
        /// the display name and the statistics key used throughout.
        /// </summary>
        private readonly DataSourceManagerTool _tool = null;
        /// <summary>
        /// Set by CloseToolWindow before it closes the window; ClosingCommand then returns at once,
        /// so the closing event raised by that close is neither cancelled nor prompted again.
        /// </summary>
        private bool _closingInitializedFromCommand = false;
        /// <summary>
        /// Backing fields for the lazily created commands; each getter builds its RelayCommand on
        /// first access and returns the same instance afterwards.
        /// </summary>
        private ICommand _okCommand = null;
        private ICommand _applyCommand = null;
        private ICommand _closingCommand = null;
        private ICommand _unSelectAllCommand = null;
        private ICommand _selectAllCommand = null;
        private ICommand _invertSelectionCommand = null;
        private ICommand _changeSelectedCommand = null;
        private ICommand _resetSelectedCommand = null;
        private ICommand _fixSelectedCommand = null;
        private ICommand _stopSelectedCommand = null;
        private ICommand _copyPathCommand = null;
        private ICommand _pastePathCommand = null;
        private ICommand _loadSchemeCommand = null;
        private ICommand _saveSchemeCommand = null;
        /// <summary>
        /// Built from the tool in the constructor; its Command is what CustomizeCommand exposes.
        /// </summary>
        private readonly Common.Options.IOption _customizer = null;
        #endregion

        #region Ctor

        /// <summary>
        /// Gets an entry after each scheme load or save that completes without an exception; the
        /// Name is the file name without extension and the Value is the full path.
        /// </summary>
        public DSMRecentsVM RecentSchemes { get; } = new DSMRecentsVM();

        public DSMToolViewModel(DataSourceManagerTool tool, IEnumerable<Internal.SearchableLayer> layers)
        {
            _tool = tool;
            _customizer = new CustomizeOption(_tool);
            WindowTitle = $"{tool.DisplayName} {XToolsGlobals.VersionInfo.Version}";
            // When layers is null, Toc stays null, IsLoaded stays false and no change handler is
            // attached, so the commands that check Toc for null do nothing.
            if (layers != null)
            {
                Toc = new DSMTocVM(layers, FilterTocElement);
                Toc.PropertyChanged += Toc_PropertyChanged;
                IsLoaded = true;
                // An empty property name tells bindings that every property changed, so the view
                // re-reads Toc, IsLoaded and the counts at once.
                OnPropertyChanged(string.Empty);
            }
            // Runs whether or not layers were supplied.
            _tool.WriteCustomizationStatisticProperties();
        }

        #endregion

        public bool IsLoaded { get; set; }
        public string WindowTitle { get; set; }
        public DSMTocVM Toc { get; set; }

        /// <summary>
        /// Passed to DSMTocVM as its element filter; it returns true for every layer.
        /// </summary>
        private bool FilterTocElement(Internal.SearchableLayer arg) => true;

        #region Commands

        /// <summary>
        /// Both counts are read live from Toc; the view sees new values because Toc_PropertyChanged
        /// raises a full refresh on every Toc change.
        /// </summary>
        public int InvalidLayersCount => Toc.InvalidLayersCount;
        public int SelectedLayersCount => Toc.SelectedLayersCount;

        public ICommand OkCommand
        {
            get
            {
                if (_okCommand is null)
                {
                    // The parameter must be the MetroWindow itself; any other type makes the cast
                    // throw, and that exception is handled by the catch below like any other
                    // failure.
                    _okCommand = new RelayCommand(async (sender) =>
                    {
                        try
                        {
                            MetroWindow window = (MetroWindow)sender;
                            // While a search runs, the user is asked whether to apply what has
                            // been found and close; this path returns here whatever the answer.
                            if (Toc.SearchInProgress)
                            {
                                await ShowCloseWhileSearchingDialog(window);
                                return;
                            }
                            // With a selection, Success is recorded, the changes are applied and
                            // the window is closed as after applying. With an empty selection,
                            // Cancel is recorded and the window closes without applying.
                            if (Toc.SelectedElements.Any())
                            {
                                StatisticsManager.SetValue(_tool.Name, StatisticsPropertyType.RunResult, RunResultType.Success);
                                await ApplyInternalAsync();
                                CloseToolWindow(window, true);
                            }
                            else
                            {
                                StatisticsManager.SetValue(_tool.Name, StatisticsPropertyType.RunResult, RunResultType.Cancel);
                                CloseToolWindow(window, false);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures, including those from applying, are logged and shown in an
                            // error dialog, and the window stays open.
                            SingletonHolder0275.LogException(ex);
                            string title = DsmResource.DataSourceManagerError;
                            string message = ex.Message;
                            MetroDialogSettings settings = new MetroDialogSettings() { ColorScheme = MetroDialogColorScheme.Accented, AffirmativeButtonText = UI.Properties.Resources.OK };
                            await Common.Dialogs.DialogCoordinator.Instance.ShowMessageAsync(this, title, message, MessageDialogStyle.Affirmative, settings);
                        }
                    });
                }
                return _okCommand;
            }
        }

        public ICommand ApplyCommand
        {
            get
            {
                if (_applyCommand is null)
                {
                    // After applying, the elements are refreshed and the active map view is
                    // redrawn; when no map view is active, the redraw is skipped. The enable
                    // predicate uses the same filter as ApplyInternalAsync, so the command is
                    // enabled only when applying would pass at least one replacement to the tool.
                    _applyCommand = new RelayCommand(async (_) =>
                    {
                        try
                        {
                            await ApplyInternalAsync();
                            Toc.UpdateElements();
                            MapView.Active?.Redraw(true);
                        }
                        catch (Exception ex)
                        {
                            SingletonHolder0275.LogException(ex);
                            string title = DsmResource.DataSourceManagerError;
                            string message = ex.Message;
                            MetroDialogSettings settings = new MetroDialogSettings() { ColorScheme = MetroDialogColorScheme.Accented, AffirmativeButtonText = UI.Properties.Resources.OK };
                            await Common.Dialogs.DialogCoordinator.Instance.ShowMessageAsync(this, title, message, MessageDialogStyle.Affirmative, settings);
                        }
                    }, (_) => Toc.SelectedElements.Where(x => !(x is DSMGroupElementVM)).SelectMany(x => x.DataSourceReplacements).Any(x => x.Item2.HasValue));
                }
                return _applyCommand;
            }
        }

        public ICommand ClosingCommand
        {
            get
            {
                if (_closingCommand is null)
                {
                    // The parameter is expected to be a Tuple of the window and the EventArgs of
                    // its closing event.
                    _closingCommand = new RelayCommand(async (o) =>
                    {
                        Tuple<object, EventArgs> args = o as Tuple<object, EventArgs>;
                        try
                        {
                            // The close was started by CloseToolWindow, so the event is left
                            // uncancelled and the window closes.
                            if (_closingInitializedFromCommand)
                                return;
                            MetroWindow window = (args is null ? null : args.Item1) as MetroWindow;
                            // A null tuple yields a null window, so the second check is not
                            // evaluated; the exception thrown here is only logged by the outer
                            // catch.
                            if (window is null || !(args.Item2 is CancelEventArgs cea))
                            {
                                throw new ArgumentException("Unknown type");
                            }
                            // The close is cancelled first, so every path below either closes the
                            // window explicitly through CloseToolWindow or leaves it open.
                            cea.Cancel = true;
                            // is there a dialog open?
                            BaseMetroDialog dialog = await DialogManager.GetCurrentDialogAsync<BaseMetroDialog>(window);
                            // When a Metro dialog is showing, the window closes without applying
                            // and without recording a run result.
                            if (dialog is not null && dialog.IsVisible)
                            {
                                CloseToolWindow(window, false);
                                return;
                            }
                            if (Toc.SearchInProgress)
                            {
                                await ShowCloseWhileSearchingDialog(window);
                                return;
                            }
                            try
                            {
                                // With nothing selected there is nothing to apply, so the window
                                // closes without a prompt.
                                if (!Toc.SelectedElements.Any())
                                {
                                    CloseToolWindow(window, false);
                                    return;
                                }
                                // Three buttons: OK applies, No discards, and the auxiliary Cancel
                                // keeps the window open.
                                MetroDialogSettings settings = new MetroDialogSettings() { ColorScheme = MetroDialogColorScheme.Accented, AffirmativeButtonText = UI.Properties.Resources.OK, NegativeButtonText = UI.Properties.Resources.No, FirstAuxiliaryButtonText = UI.Properties.Resources.Cancel };

                                // Affirmative records Success, applies and closes; Negative
                                // records Cancel and closes. Any other result, such as the
                                // auxiliary Cancel, matches neither branch, so the close stays
                                // cancelled and the window remains open.
                                MessageDialogResult result = await window.ShowMessageAsync(_tool.DisplayName, DsmResource.DataSourceManagerApplyBeforeClosing, MessageDialogStyle.AffirmativeAndNegativeAndSingleAuxiliary, settings);
                                if (result == MessageDialogResult.Affirmative)
                                {
                                    StatisticsManager.SetValue(_tool.Name, StatisticsPropertyType.RunResult, RunResultType.Success);
                                    await ApplyInternalAsync();
                                    CloseToolWindow(window, true);
                                }
                                else if (result == MessageDialogResult.Negative) // the user doesn't want to make any changes
                                {
                                    StatisticsManager.SetValue(_tool.Name, StatisticsPropertyType.RunResult, RunResultType.Cancel);
                                    CloseToolWindow(window, false);
                                }
                            }
                            catch (Exception exc)
                            {
                                // A failure while prompting or applying is logged and the window
                                // is closed without applying anything further.
                                SingletonHolder0275.LogException(exc);
                                CloseToolWindow(window, false);
                            }
                        }
                        catch (Exception e)
                        {
                            // Failures outside the inner block are only logged; if Cancel was
                            // already set, the window stays open.
                            SingletonHolder0275.LogException(e);
                        }
                    });
                }
                return _closingCommand;
            }
        }

        /// <summary>
        /// Delegates to the customization option created from the tool.
        /// </summary>
        public ICommand CustomizeCommand => _customizer.Command;

        public ICommand UnselectAllCommand
        {
            get
            {
                if (_unSelectAllCommand is null)
                {
                    // Only non-group elements of the flat list are changed; group elements are
                    // left as they are.
                    _unSelectAllCommand = new RelayCommand((_) =>
                    {
                        if (Toc is null)
                            return;
                        // The matching elements are copied into an array, so the loop runs over a
                        // fixed set of elements.
                        DSMTocElementVM[] toc = Toc.FlatList.Where(x => !x.IsGroupLayer)
                        .ToArray();
                        for (int i = 0; i < toc.Length; i++)
                        {
                            toc[i].IsSelected = false;
                        }
                    });
                }
                return _unSelectAllCommand;
            }
        }

        public ICommand SelectAllCommand
        {
            get
            {
                if (_selectAllCommand is null)
                {
                    _selectAllCommand = new RelayCommand((_) =>
                    {
                        if (Toc is null)
                            return;
                        DSMTocElementVM[] toc = Toc.FlatList.Where(x => !x.IsGroupLayer)
                        .ToArray();
                        for (int i = 0; i < toc.Length; i++)
                        {
                            toc[i].IsSelected = true;
                        }
                    });
                }
                return _selectAllCommand;
            }
        }

        public ICommand InvertSelectionCommand
        {
            get
            {
                if (_invertSelectionCommand is null)
                {
                    _invertSelectionCommand = new RelayCommand((_) =>
                    {
                        if (Toc is null)
                            return;
                        DSMTocElementVM[] toc = Toc.FlatList.Where(x => !x.IsGroupLayer)
                        .ToArray();
                        for (int i = 0; i < toc.Length; i++)
                        {
                            // IsSelected is a nullable bool: true becomes false and false becomes
                            // true, while null stays null.
                            toc[i].IsSelected = toc[i].IsSelected == null ? null : !toc[i].IsSelected;
                        }
                    });
                }
                return _invertSelectionCommand;
            }
        }

        public ICommand ChangeSelectedCommand
        {
            get
            {
                if (_changeSelectedCommand is null)
                {
                    // The counter is raised before the dialog, so a cancelled dialog is still
                    // counted. A null or empty header from the dialog means nothing is changed;
                    // otherwise every selected non-group element that has a ChangeDataStoreCommand
                    // runs it with that same header.
                    _changeSelectedCommand = new RelayCommand((_) =>
                    {
                        if (Toc is null)
                            return;
                        StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.ChangeSelectedExecuted);
                        string schemeHeader = _tool.ChangeDataStoreDialog();
                        if (!string.IsNullOrEmpty(schemeHeader))
                        {
                            foreach (DSMTocElementVM element in Toc.SelectedElements.Where(x => !(x is DSMGroupElementVM) && x.ChangeDataStoreCommand != null))
                            {
                                element.ChangeDataStoreCommand.Execute(schemeHeader);
                            }
                        }
                    }, (_) => Toc.SelectedElements.Any(x => !(x is DSMGroupElementVM) && x.ChangeDataStoreCommand != null));
                }
                return _changeSelectedCommand;
            }
        }

        public ICommand ResetSelectedCommand
        {
            get
            {
                if (_resetSelectedCommand is null)
                {
                    // Runs ResetCommand with false as its parameter on each selected non-group
                    // element that has one.
                    _resetSelectedCommand = new RelayCommand((_) =>
                    {
                        if (Toc is null)
                            return;
                        StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.ResetSelectedExecuted);
                        foreach (DSMTocElementVM element in Toc.SelectedElements.Where(x => !(x is DSMGroupElementVM) && x.ResetCommand != null))
                        {
                            element.ResetCommand.Execute(false);
                        }
                    }, (_) => Toc.SelectedElements.Any(x => x.ResetCommand != null));
                }
                return _resetSelectedCommand;
            }
        }

        public ICommand FixSelectedCommand
        {
            get
            {
                if (_fixSelectedCommand is null)
                {
                    // Runs FixCommand with false as its parameter on each selected non-group
                    // element that has one.
                    _fixSelectedCommand = new RelayCommand((_) =>
                    {
                        if (Toc is null)
                            return;
                        StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.FixSelectedExecuted);
                        foreach (DSMTocElementVM element in Toc.SelectedElements.Where(x => !(x is DSMGroupElementVM) && x.FixCommand != null))
                        {
                            element.FixCommand.Execute(false);
                        }
                    }, (_) => Toc.SelectedElements.Any(x => x.FixCommand != null));
                }
                return _fixSelectedCommand;
            }
        }

        public ICommand StopSelectedCommand
        {
            get
            {
                if (_stopSelectedCommand is null)
                {
                    // Runs StopSearchingCommand with false as its parameter on each selected
                    // non-group element that has one.
                    _stopSelectedCommand = new RelayCommand((_) =>
                    {
                        if (Toc is null)
                            return;
                        StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.StopSearchingSelectedExecuted);
                        foreach (DSMTocElementVM element in Toc.SelectedElements.Where(x => !(x is DSMGroupElementVM) && x.StopSearchingCommand != null))
                        {
                            element.StopSearchingCommand.Execute(false);
                        }
                    }, (_) => Toc.SelectedElements.Any(x => x.StopSearchingCommand != null));
                }
                return _stopSelectedCommand;
            }
        }
        public ICommand CopyPathCommand
        {
            get
            {
                if (_copyPathCommand is null)
                {
                    // Enabled only when exactly one selected element reports that its
                    // CopyPathCommand can run. For example, with two such elements selected the
                    // command is disabled. When it runs, it copies from the first such non-group
                    // element.
                    _copyPathCommand = new RelayCommand((_) =>
                    {
                        if (Toc is null)
                            return;
                        StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.CopyPathSelectedExecuted);
                        DSMTocElementVM elem = Toc.SelectedElements.FirstOrDefault(x => !(x is DSMGroupElementVM) && x.CopyPathCommand.CanExecute(null));
                        if (elem is null)
                            return;
                        elem.CopyPathCommand.Execute(false);
                    }, (_) => Toc.SelectedElements.Count(x => x.CopyPathCommand.CanExecute(null)) == 1);
                }
                return _copyPathCommand;
            }
        }

        public ICommand PastePathCommand
        {
            get
            {
                if (_pastePathCommand is null)
                {
                    // Runs PastePathCommand with false as its parameter on each selected non-group
                    // element that has one.
                    _pastePathCommand = new RelayCommand((_) =>
                    {
                        if (Toc is null)
                            return;
                        StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.PastePathSelectedExecuted);
                        foreach (DSMTocElementVM element in Toc.SelectedElements.Where(x => !(x is DSMGroupElementVM) && x.PastePathCommand != null))
                        {
                            element.PastePathCommand.Execute(false);
                        }
                    }, (_) => Toc.SelectedElements.Any(x => x.PastePathCommand != null));
                }
                return _pastePathCommand;
            }
        }

        public ICommand LoadSchemeCommand
        {
            get
            {
                if (_loadSchemeCommand is null)
                {
                    // A non-blank string parameter is used directly as the scheme path; otherwise
                    // a file dialog is shown, and a blank result from it cancels the command.
                    _loadSchemeCommand = new RelayCommand(async p =>
                    {
                        if (Toc is null)
                            return;
                        string path = p as string;
                        if (string.IsNullOrWhiteSpace(path))
                        {
                            path = _tool.LoadSchemeDialog();
                            if (string.IsNullOrWhiteSpace(path))
                                return;
                        }
                        try
                        {
                            // Passes the layer of every non-group element in the flat list, not
                            // only the selected ones.
                            List<Internal.SearchableLayer> elements = Toc.FlatList.Where(x => !(x is DSMGroupElementVM)).Select(x => x.TocElement).ToList();
                            // The returned count chooses the message below: -1 shows the no-layers
                            // text, and any other value is formatted into the missing-layers text.
                            int missingLayers = await _tool.ApplyScheme(path, elements);
                            RecentSchemes.Add(new DataSourceItem() { Name = System.IO.Path.GetFileNameWithoutExtension(path), Value = path });
                            // The elements are refreshed and the map redrawn only when the count
                            // is above zero.
                            if (missingLayers > 0)
                            {
                                Toc.UpdateElements();
                                MapView.Active?.Redraw(true);
                            }
                            string sMissingLayers = (missingLayers == -1) ? DsmResource.DataSourceManagerSchemeNoLayers : string.Format(DsmResource.DataSourceManagerSchemeMissing, missingLayers);
                            _tool.ShowEsriMessage(sMissingLayers, DsmResource.DataSourceMangerLoadScheme);
                        }
                        catch (Exception e)
                        {
                            // Failures are only logged; no message is shown, and the scheme is not
                            // added to the recent list when ApplyScheme throws.
                            SingletonHolder0275.LogException(e);
                        }
                    });
                }
                return _loadSchemeCommand;
            }
        }

        public ICommand SaveSchemeCommand
        {
            get
            {
                if (_saveSchemeCommand is null)
                {
                    _saveSchemeCommand = new RelayCommand((_) =>
                        {
                            // A null or empty path from the save dialog cancels the command.
                            string path = _tool.SaveSchemeDialog();
                            if (string.IsNullOrEmpty(path))
                                return;
                            try
                            {
                                IEnumerable<Internal.DatasourceNode> schemes = Toc.DataSourceMappings;
                                // Mappings are grouped by CurrentDatasource and only the first of
                                // each group is kept. For example, three mappings of which two
                                // share a current datasource save as two entries.
                                IEnumerable<Internal.DatasourceNode> non_duplicates = schemes.GroupBy(elem => elem.CurrentDatasource).Select(group => group.First());
                                Internal.DatasourceNode.SaveDatasources(path, non_duplicates);
                                // The counter and the recent entry are added only after
                                // SaveDatasources returns without throwing.
                                StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.SchemeSaved);
                                RecentSchemes.Add(new DataSourceItem() { Name = System.IO.Path.GetFileNameWithoutExtension(path), Value = path });
                            }
                            catch (Exception ex)
                            {
                                SingletonHolder0275.LogException(ex);
                            }
                        }, (_) => Toc.DataSourceMappings.Any());
                }
                return _saveSchemeCommand;
            }
        }

        #endregion

        #region Private Methods

        #region IDispose

        /// <summary>
        /// The flag is set before Toc is disposed, so repeated calls do nothing; Toc is null when
        /// the view model was built without layers.
        /// </summary>
        public void Dispose() => Dispose(disposing: true);
        private void Dispose(bool disposing)
        {
            if (_disposed)
                return;
            _disposed = true;
            Toc?.Dispose();
        }
        #endregion

        /// <summary>
        /// Forwards the specific property name, then raises a full refresh so that derived values
        /// such as InvalidLayersCount and SelectedLayersCount are re-read.
        /// </summary>
        private void Toc_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
            OnPropertyChanged(string.Empty); // update all
        }

        /// <summary>
        /// Collects the replacement tuples of selected non-group elements and keeps those whose
        /// second item has a value. For example, with two selected layers where one tuple has a
        /// null mode, only the other is passed. With none left, the tool is not called.
        /// </summary>
        private async Task ApplyInternalAsync()
        {
            List<Tuple<Internal.SearchableLayer, Internal.SearchMode?>> layers = Toc.SelectedElements.Where(x => !(x is DSMGroupElementVM)).SelectMany(x => x.DataSourceReplacements).Where(x => x.Item2.HasValue).ToList();
            if (layers.Count == 0)
                return;
            await _tool.ExecuteApplyCommand(layers);
        }

        /// <summary>
        /// The flag is set before closing, so the closing event this raises passes through
        /// ClosingCommand without being cancelled. The window is hidden first; after applying it is
        /// closed with Close, and otherwise with SystemCommands.CloseWindow. Any exception while
        /// closing is swallowed.
        /// </summary>
        private void CloseToolWindow(Window window, bool closeAfterApplying = false)
        {
            try
            {
                _closingInitializedFromCommand = true;
                window.Hide();
                if (closeAfterApplying)
                    window.Close();
                else
                    SystemCommands.CloseWindow(window);
            }
            catch (Exception)
            {
                // don't crash
            }
        }

        /// <summary>
        /// OK applies the replacements found so far, records Cancel as the run result and closes
        /// the window as after applying. Any other answer returns and leaves the window open.
        /// </summary>
        private async Task ShowCloseWhileSearchingDialog(MetroWindow window)
        {
            MetroDialogSettings settings = new MetroDialogSettings() { ColorScheme = MetroDialogColorScheme.Accented, AffirmativeButtonText = UI.Properties.Resources.OK, NegativeButtonText = UI.Properties.Resources.No };
            if (await window.ShowMessageAsync(_tool.DisplayName, DsmResource.DataSourceManagerCloseWhileSearching, MessageDialogStyle.AffirmativeAndNegative, settings) != MessageDialogResult.Affirmative)
                return;
            await ApplyInternalAsync();
            StatisticsManager.SetValue(_tool.Name, StatisticsPropertyType.RunResult, RunResultType.Cancel);
            CloseToolWindow(window, true);
        }
        #endregion

        #region IHelp

        /// <summary>
        /// Counts a general-help use, then opens localized help using the HelpId of the tool's
        /// ITool component.
        /// </summary>
        public void ShowHelp()
        {
            StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.HelpGeneral);
            LocalizedHelpProvider.Instance.ShowHelp(null, _tool.ResolveComponent<ToolCatalog.ITool>().HelpId);
        }

        #endregion
    }
}
