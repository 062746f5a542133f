/*
 * Watches for map views opening and, when the map has a layer or table with a broken connection,
 * may run the data source manager tool on it, depending on the tool's stored check setting. The
 * setting either skips the check, runs the tool at once, or first asks the user in a modal window.
 * When the user asks to remember the answer, it is stored as the new setting, so later maps skip
 * the question. Initialize subscribes the handler and Uninitialize removes it.
 */
using ArcGIS.Desktop.Framework.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Mapping.Events;
using ArcGIS.Desktop.Mapping;
using System.Windows;
using System.Runtime.CompilerServices;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.DataSourceManager;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.UI.ViewModels.DataSourceManager;
using SoldeVik.TelroDor.UI.View.DataSourceManager;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Core;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.ArcGISPro
{
    public sealed class DSMAutoCheckerModule : Module
    {
        // Called by the host once, when it loads the module; Uninitialize undoes the subscription.
        protected override bool Initialize()
        {
            MapViewInitializedEvent.Subscribe(OnMapViewInitializedAsync);
            return true;
        }

        protected override void Uninitialize()
        {
            try
            {
                Debug.WriteLine($"[{DateTime.Now}]: {this.GetType().Name} Uninitialized");

                MapViewInitializedEvent.Unsubscribe(OnMapViewInitializedAsync);
                base.Uninitialize();
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"[{GetType().Name}.Uninitialize(e)]: {ex.Message}");
            }
            finally
            {
                Debug.WriteLine($"[{this.GetType().Name}.Uninitialize(e)]: Finally");
            }
        }


        /// <summary>
        /// Declared async void to match the event delegate, so nothing awaits it; the catch-all
        /// keeps exceptions from escaping to the UI thread.
        /// </summary>
        private async void OnMapViewInitializedAsync(MapViewEventArgs a)
        {
            try
            {
                MapView? mapView = a?.MapView;
                if (mapView?.Map == null) return;
                var dataSourceManagerTool = XtSingleton<DataSourceManagerTool>.Instance;
                // Reading the setting before touching layers means a disabled check costs nothing
                // beyond the null checks.
                if (dataSourceManagerTool.AutoCheckDataSource == DocumentCheckOption.DontCheckDocument) return;

                // Union drops members that appear in both sequences; a map with no layers or
                // tables makes the All test below true, so it returns early.
                var dsmMapMembersToProcess = mapView.Map.Tables.Cast<MapMember>().Union(mapView.Map.Layers);
                // If all layers/tables are valid, don't bother showing the window, just return
                if (dsmMapMembersToProcess.All(a => a.ConnectionStatus != ArcGIS.Desktop.Mapping.ConnectionStatus.Broken))
                    return;

                // Only FixOpenedDocument starts as true; CheckOpenedDocument decides through the
                // dialog, and any other setting leaves show false and returns.
                bool show = dataSourceManagerTool.AutoCheckDataSource == DocumentCheckOption.FixOpenedDocument;
                if (dataSourceManagerTool.AutoCheckDataSource == DocumentCheckOption.CheckOpenedDocument)
                {
                    // Ensure the application's main window is valid
                    Window? subWindow = Application.Current?.MainWindow;
                    if (subWindow == null) return;

                    var autoFixDataSourceVM = AutoFixDataSourceVM.FromMap(mapView.Map);
                    AutoFixDataSourceWindow autoFixDataSourceWindow = new AutoFixDataSourceWindow
                    {
                        DataContext = autoFixDataSourceVM,
                        Owner = subWindow,
                        WindowStartupLocation = WindowStartupLocation.CenterOwner
                    };

                    ThemeHelper.UpdateResource(dataSourceManagerTool.Name, autoFixDataSourceWindow, true);
                    autoFixDataSourceWindow.ShowDialog();

                    bool? result = autoFixDataSourceVM.DialogResult;
                    // A null DialogResult (window closed without an answer) skips saving, even if
                    // RememberChoice is set.
                    if (result.HasValue && autoFixDataSourceVM.RememberChoice)
                    {
                        // Remember the user's answer for the next maps
                        result = autoFixDataSourceVM.DialogResult;
                        // Accepting stores FixOpenedDocument and declining stores
                        // DontCheckDocument, so the dialog won't appear again after either
                        // remembered answer.
                        dataSourceManagerTool.AutoCheckDataSource = result.Value ? DocumentCheckOption.FixOpenedDocument : DocumentCheckOption.DontCheckDocument;
                        ToolCustomizer.Save(dataSourceManagerTool);
                    }

                    result = autoFixDataSourceVM.DialogResult;
                    // Null or false both become false, so only an explicit acceptance runs the
                    // tool.
                    show = result.GetValueOrDefault();
                }

                if (!show) return;

                // Reached only when show is true.
                await dataSourceManagerTool.Execute(mapView.Map, isAuto: !show);
            }
            catch (Exception e)
            {
                Debug.WriteLine($"[{GetType().Name}.OnMapViewInitializedAsync(e)]: {e.Message}");
            }
        }
    }
}
