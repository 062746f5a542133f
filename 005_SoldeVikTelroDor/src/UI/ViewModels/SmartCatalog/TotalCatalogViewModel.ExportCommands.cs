/*
 * Provides the catalog view model's toolbar commands: selecting rasters and tables, refresh, view
 * options, back and forward navigation, help, copying a path, and export to spreadsheet, CSV and
 * KML. Most commands act on ActivePanel, which picks whichever of the two panel view models has
 * IsActive set, so one toolbar drives both panels. Commands are built on first read and kept in
 * backing fields, so bindings get the same instance each time. The file commands share one
 * sequence: require an open project, save it if _workspaceIsDirty is set, ask for a path starting
 * in the project home folder, log, then pass the path to the panel or the export helper.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using log4net;
using Microsoft.Win32;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Options;
using MessageBox = ArcGIS.Desktop.Framework.Dialogs.MessageBox;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Properties;
using ArcGIS.Desktop.Core;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
    public sealed partial class TotalCatalogViewModel : BaseViewModel, ITotalCatalogViewModel, IAvailabilityChecker, IHelp
    {
        public ICommand SelectRastersCommand
        {
            get
            {
                // The ??= builds the command once and reuses it on every later read; the lambda
                // reads ActivePanel when it runs, so it acts on whichever panel is active then.
                return _selectRastersCommand ??= new RelayCommand
                    (param =>
                        ActivePanel.SelectRasters()
                    );
            }
        }

        public ICommand SelectTablesCommand
        {
            get
            {
                return _selectTablesCommand ??= new RelayCommand
                (param =>
                    ActivePanel.SelectTables()
                    );
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                return _refreshCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
                        {
                            // Refresh selects the item that is already selected again, so the
                            // panel reloads its view of that item. With nothing selected it does
                            // nothing.
                            var currentItem = ActivePanel.SelectedItem;

                            if (currentItem != null)
                            {
                                await ActivePanel.TrySelectItem(currentItem);
                            }
                        }, null, false
                    );
            }
        }

        public ViewStyle ViewStyle => ActivePanel.ViewStyle;

        public ICommand SetViewStyleCommand
        {
            get
            {
                // ApplyViewStyle receives the binding's command parameter as the style to apply to
                // the active panel.
                return _setViewStyleCommand ??= new RelayCommand(ApplyViewStyle);
            }
        }

        /// <summary>
        /// Read-only and forwarded from the active panel; the ActivePanel setter raises change
        /// notice for it and for ViewStyle.
        /// </summary>
        public bool ShowGisRelatedItemsOnly => ActivePanel.ShowGisRelatedItemsOnly;

        public ICommand SetShowGisRelatedItemsOnlyCommand
        {
            get
            {
                return _setShowGisRelatedItemsOnlyCommand ??= new RelayCommand(ApplyGisItemsOnly);
            }
        }

        public ICommand ExportToExcelCommand
        {
            get
            {
                return _exportToExcelCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
                {
                    // Every export and import needs Project.Current, so each one stops here with a
                    // message box and a log entry when no project is open.
                    if (!IsProProjectOpen)
                    {
                        ArcGIS.Desktop.Framework.Dialogs.MessageBox.Show("You must run this command from an open project.");
                        Logger.Info("You must run this command from an open project.");
                        return;
                    }

                    // Saves pending project edits before exporting, then clears the flag so that
                    // later exports skip the save until the workspace is marked dirty again.
                    if (_workspaceIsDirty)
                    {
                        await Project.Current.SaveAsync();

                        _workspaceIsDirty = false;
                    }

                    var projectFolder = Project.Current.HomeFolderPath;

                    var ofd = new SaveFileDialog()
                    {
                        Filter = "Excel Files|*.xlsx",
                        Title = "Select File for Export",
                        DefaultExt = ".xlsx",
                        OverwritePrompt = true,
                        CheckFileExists = false,
                        CheckPathExists = true,
                        InitialDirectory = projectFolder,
                        FileName = Project.Current.Name + "_Catalog.xlsx"
                    };

                    // ShowDialog returns a nullable bool, so both false and null (cancelled) end
                    // the command.
                    if (ofd.ShowDialog() != true) return;

                    LogManager.GetLogger(Settings.Default.SmartCatalogLogger).Info($"Exporting Catalog contents to Excel '{ofd.FileName}'...");

                    ActivePanel.ExportToExcel(ofd.FileName);
                }, null, false);
            }
        }

        public ICommand ExportToKmlCommand
        {
            get
            {
                return _exportToKmlCommand ??=
                    AsyncCommandFactory.CreateAsyncCommand(async () =>
                    {
                        if (!IsProProjectOpen)
                        {
                            MessageBox.Show("You must run this command from an open project.");
                            Logger.Info("You must run this command from an open project.");
                            return;
                        }

                        if (_workspaceIsDirty)
                        {
                            await Project.Current.SaveAsync();

                            _workspaceIsDirty = false;
                        }

                        var projectFolder = Project.Current.HomeFolderPath;

                        // The default base name is the project name without its extension, then
                        // "_GIS_Data_" and the current local time in yyyyMMdd_HHmmss form, so
                        // repeated exports get distinct names.
                        var defaultKml = $"{Path.GetFileNameWithoutExtension(Project.Current.Name)}_GIS_Data_{DateTime.Now:yyyyMMdd_HHmmss}";

                        var filterIndex = -1;

                        // Arguments are evaluated left to right, so KmlFormatsFilter sets
                        // filterIndex through ref before filterIndex is read for the next
                        // argument.
                        var (dialogResult, fileName) = Dialog.ShowSaveFileDialog
                        (
                            filter: GISDataExports.KmlFormatsFilter(ref filterIndex),
                            filterIndex: filterIndex,
                            title: GISDataExports.Resources.ExportGisDataTitle,
                            continueOnCapturedContext: false,
                            defaultDirectory: projectFolder,
                            defaultFilePath: $"{Path.Combine(projectFolder, defaultKml)}.kml",
                            fileName: defaultKml
                        );

                        if (!dialogResult) return;

                        // Maps filterIndex to the KML export format passed to ExportKmlFormat
                        // below.
                        var format = GISDataExports.KmlFilterIndex2kmlExportFormat(filterIndex);

                        // Backslashes become forward slashes before the case-sensitive search for
                        // an "/XY/" folder. For example "C:\Proj\XY\pts.kml" becomes
                        // "C:/Proj/XY/pts.kml", which matches, so points are exported; a file
                        // under "\xy\" does not match and gets polygons and lines.
                        var xy = await QueuedTask.Run(() => fileName.Replace('\\', '/').Contains("/XY/"));

                        var type = !xy ? GISDataExports.KmlGeomType.PolygonsAndLines : GISDataExports.KmlGeomType.Points;

                        LogManager.GetLogger(Settings.Default.SmartCatalogLogger).Info($"Exporting features for '{fileName}'...");

                        // ExportKmlFormat returns the number of exported rows, which goes to the
                        // log and to the message below.
                        var rows = await GISDataExports.ExportKmlFormat(fileName, type, format);

                        LogManager.GetLogger(Settings.Default.SmartCatalogLogger).Info($"Completed export (row count = {rows}).");

                        // Chooses singular or plural wording from the count: 1 gives "1 feature
                        // was exported", 0 or 5 give "features were".
                        MessageBox.Show(
                            $"{rows} {((rows == 1) ? "feature was" : "features were")} exported. Open (if possible) '{fileName}' in Google Earth to display.",
                            GISCatalogModule.ModuleName
                        );
                    }, null, false);
            }
        }

        public ICommand ImportFromKmlCommand
        {
            get
            {
                return _importFromKmlCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
                {
                    if (!IsProProjectOpen)
                    {
                        MessageBox.Show("You must run this command from an open project.");
                        Logger.Info("You must run this command from an open project.");
                        return;
                    }

                    if (_workspaceIsDirty)
                    {
                        await Project.Current.SaveAsync();

                        _workspaceIsDirty = false;
                    }

                    var projectFolder = Project.Current.HomeFolderPath;

                    // Unlike the save dialogs, CheckFileExists is true so only an existing file
                    // can be chosen, and Multiselect is off so there is one FileName.
                    var ofd = new OpenFileDialog
                    {
                        Filter = GISDataExports.KmlFormatsFilter(),
                        FilterIndex = GISDataExports.DefaultKmlFilterIndex,
                        Multiselect = false,
                        Title = GISDataExports.Resources.ImportGisDataTitle + "…",
                        DefaultExt = ".kml",
                        CheckFileExists = true,
                        CheckPathExists = true,
                        InitialDirectory = projectFolder,
                    };

                    if (ofd.ShowDialog() != true) return;

                    await QueuedTask.Run(() =>
                    {
                        // Keeps only the file name part of the resource value and joins it under
                        // the project home folder and the exports geodatabase to form the feature
                        // class path.
                        var xy = Path.GetFileName(Properties.Resources.XYPointsGDBNoExt);

                        var featureClass = $"{Project.Current.HomeFolderPath}\\{GISDataExports.GISExportsGdbNameNoExt}\\{xy}";

                        MessageBox.Show($"Placeholder: Would import from {ofd.FileName} to {featureClass}...", GISCatalogModule.ModuleName);
                    });
                }, null, false);
            }
        }

        public ICommand ExportToTextCommand => _exportToTextCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
        {
            if (!IsProProjectOpen)
            {
                ArcGIS.Desktop.Framework.Dialogs.MessageBox.Show("You must run this command from an open project.");
                Logger.Info("You must run this command from an open project.");
                return;
            }

            if (_workspaceIsDirty)
            {
                await Project.Current.SaveAsync();

                _workspaceIsDirty = false;
            }

            var projectFolder = Project.Current.HomeFolderPath;

            // Same flow as the spreadsheet export; the default name ends in "_Catalog.csv" and the
            // path goes to ActivePanel.ExportToText.
            var ofd = new SaveFileDialog()
            {
                Filter = "CSV files|*.csv",
                Title = "Select Text File",
                DefaultExt = ".csv",
                OverwritePrompt = true,
                CheckFileExists = false,
                CheckPathExists = true,
                InitialDirectory = projectFolder,
                FileName = Project.Current.Name + "_Catalog.csv"
            };

            if (ofd.ShowDialog() != true) return;

            LogManager.GetLogger(Settings.Default.SmartCatalogLogger).Info($"Exporting Catalog contents to text '{ofd.FileName}'...");

            ActivePanel.ExportToText(ofd.FileName);
        }, null, false);

        /// <summary>
        /// Opens the catalog help topic. When no project is open it returns at once without
        /// recording statistics.
        /// </summary>
        public void ShowHelp()
        {
            if (!IsProProjectOpen)
            {
                return;
            }

            try
            {
                Stats.RecordStart(StatisticsName, StatisticsPropertyType.HelpGeneral);

                // Passing null as the first argument shows help by topic alone, using the topic
                // held by _catalog.
                HelpService.Current.ShowHelp(null, _catalog.HelpTopic);
            }
            catch (Exception ex)
            {
                // Errors from opening help are logged and not rethrown, so help failures do not
                // reach the caller.
                LogException(ex);
            }
            finally
            {
                // In finally so that every RecordStart is paired with RecordEnd even when showing
                // help throws.
                Stats.RecordEnd(StatisticsName);
            }
        }

        /// <summary>
        /// Not cached here; each read returns the toggle command owned by _customizeOption.
        /// </summary>
        public ICommand CustomizeCommand => _customizeOption.ToggleCustomizeUiCommand;

        public ICommand CopyPathCommand => _copyPathCommand ??= new RelayCommand(_ => ActivePanel.CopyItemDataSource());

        public ICommand GoBackCommand => _goBackCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
        {
            // Goes to the last entry of HistoryList, the most recent one; an empty list leaves the
            // command doing nothing.
            if (ActivePanel.HistoryList.Any())
            {
                await ActivePanel.TrySetPath(ActivePanel.HistoryList.Last());
            }
        }, null, false);

        public ICommand GoForwardCommand => _goForwardCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () =>
        {
            if (ActivePanel.FutureList.Any())
            {
                // Goes to the first entry of FutureList; as with going back, an empty list is a
                // no-op.
                await ActivePanel.TrySetPath(ActivePanel.FutureList.First());
            }
        }, null, false);

        public CatalogPanelViewModel LeftPanelVM { get; set; }
        public CatalogPanelViewModel RightPanelVM { get; set; }

        internal CatalogPanelViewModel ActivePanel
        {
            // The right panel wins only while its IsActive is true; in every other case, including
            // both flags false, the left panel is returned.
            get => RightPanelVM.IsActive ? RightPanelVM : LeftPanelVM;
            set
            {
                var object1 = LeftPanelVM;

                var object2 = RightPanelVM;

                // Both flags are set from one value, so at most one panel stays active. A value
                // that is neither panel leaves both inactive, and the getter then falls back to
                // the left panel.
                object1.IsActive = value == object1;

                object2.IsActive = value == object2;

                // ViewStyle and ShowGisRelatedItemsOnly are read from the active panel, so they
                // are announced again after the switch.
                OnPropertyChanged(() => ViewStyle);

                OnPropertyChanged(() => ShowGisRelatedItemsOnly);
            }
        }

        /// <summary>
        /// The mirror of ActivePanel's getter: the right panel when it is not active, otherwise the
        /// left one. With both flags false it returns the right panel while ActivePanel returns the
        /// left.
        /// </summary>
        internal CatalogPanelViewModel InactivePanel => !RightPanelVM.IsActive ? RightPanelVM : LeftPanelVM;

        /// <summary>
        /// Invokes awhy with the view model and returns its string; when awhy is null the result is
        /// null.
        /// </summary>
        private string RequestPath(NewPathViewModel viewModel) => awhy?.Invoke(viewModel);

        /// <summary>
        /// Calls focusRequest if it is set and does nothing otherwise.
        /// </summary>
        private void RequestFocus() => focusRequest?.Invoke();

        public ICommand ViewGeometryCommand => _viewGeometryCommand ??= new RelayCommand(_ => ViewGeometry());
    }
}
