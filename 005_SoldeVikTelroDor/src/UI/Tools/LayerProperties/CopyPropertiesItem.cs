/*
 * Implements a command that copies a chosen set of properties from a layer of the active map into
 * the shared PropertyClipboard. On invoke it picks one layer, asks the clipboard which of the
 * known properties apply to it, and lists those in a modal dialog. It then copies only the entries
 * the user ticks. Whether the command is enabled mirrors the clipboard's CanCopyProperties flag
 * and is re-read whenever the clipboard raises StateChanged. Statistics are counted at the start
 * and committed in a finally block on every exit path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.View;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.LayerProperties
{
    public sealed class CopyPropertiesItem : BaseCommandItem
    {
        public CopyPropertiesItem()
        {
            // The singleton clipboard keeps a reference to this command through this handler until
            // Dispose removes it.
            PropertyClipboard.Instance.StateChanged += OnClipboardChanged;

            Name = "CopyLayerProperties";
            Caption = "CopyLayerProperties";
            ID = nameof(CopyPropertiesItem);
            Description = "Copy selected properties of a layer";
        }

        public override bool IsEnabled => PropertyClipboard.Instance.CanCopyProperties;

        private void OnClipboardChanged(object sender, EventArgs e)
        {
            // Raising the change lets bindings read IsEnabled again, since it is computed rather
            // than stored.
            OnPropertyChanged(nameof(IsEnabled));
        }

        protected override async System.Threading.Tasks.Task Invoke()
        {
            StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.Click);

            try
            {
                IList<MapPropertyBase> selectedProperties;

                var mapContext = MapContextProvider.Instance.ActiveContext as IMapContext;
                if (mapContext == null)
                {
                    return;
                }

                // Selected layers come first, so a selected layer wins over raster layers; if
                // nothing is selected, the first raster layer is used, and if both are empty the
                // command ends.
                var layer = mapContext.SelectedLayers.OfType<ILayer>().Concat(mapContext.RasterLayerArray).FirstOrDefault();
                if (layer == null)
                {
                    return;
                }

                // The result is used only as a filter on AllKnownProperties.
                selectedProperties = PropertyClipboard.Instance.GetProperties(CopyLayerPropertiesViewModel.AllKnownProperties.Select(p => p.Property), layer);

                // Filtering AllKnownProperties rather than the result keeps the dialog in the
                // known-list order.
                var viewModel = new CopyLayerPropertiesViewModel
                {
                    Properties = CopyLayerPropertiesViewModel.AllKnownProperties.Where(x => selectedProperties.Contains(x.Property)).ToArray()
                };

                var window = new CopyLayerPropertiesWindow
                {
                    DataContext = viewModel,
                    Owner = FrameworkApplication.Current.MainWindow
                };

                // Timing starts just before the dialog opens, so it measures how long the dialog
                // is open.
                StatisticsManager.BeginSetElapsedTimeValue(Name, StatisticsPropertyType.OpenTime);

                // ShowDialog returns a nullable bool, so only an explicit false cancels; a null
                // result goes on to copy.
                if (window.ShowDialog() == false)
                {
                    return;
                }

                // Only copy failures are reported and counted as Failure; earlier exceptions skip
                // the RunResult but still reach the outer finally.
                try
                {
                    // If nothing is ticked, an empty list is still passed on.
                    var properties = viewModel.Properties.Where(x => x.IsChecked).Select(x => x.Property).ToList();

                    await PropertyClipboard.Instance.CopyProperties(properties, layer);

                    StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.RunResult, RunResultType.Success);
                }
                catch (Exception ex)
                {
                    StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.RunResult, RunResultType.Failure);
                    ex.Report("Layer properties could not be copied.");
                }
            }
            finally
            {
                StatisticsManager.CommitProperties(Name, false);
            }
        }

        protected override void Dispose()
        {
            PropertyClipboard.Instance.StateChanged -= OnClipboardChanged;
        }
    }
}
