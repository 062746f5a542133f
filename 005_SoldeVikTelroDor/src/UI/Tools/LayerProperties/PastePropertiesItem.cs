/*
 * Pastes properties held in the shared PropertyClipboard onto the raster and selected layers of
 * the active map context. The enabled state follows the clipboard's CanPasteProperties and is
 * refreshed whenever the clipboard raises StateChanged. On invoke, the command asks the clipboard
 * which properties resolve for those layers and shows a modal window listing the results. It
 * pastes only if the user accepts that window, and each run records click, outcome and dialog-time
 * statistics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using ArcGIS.Desktop.Framework;

using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.View;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.LayerProperties
{
    public sealed class PastePropertiesItem : BaseCommandItem
    {
        public PastePropertiesItem()
        {
            // The handler is removed in Dispose; until then the singleton clipboard holds a
            // reference to this item.
            PropertyClipboard.Instance.StateChanged += CopyPasteService_EditSessionChanged;
            Caption = "Paste Properties";
            Name = "Paste Properties";
            ID = nameof(PastePropertiesItem);
            Description = "Paste the copied properties to the selected layers";
        }

        private void CopyPasteService_EditSessionChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(IsEnabled));
        }

        /// <inheritdoc/>
        public override bool IsEnabled => PropertyClipboard.Instance.CanPasteProperties;

        protected override async Task Invoke()
        {
            StatisticsManager.IncreaseValue(Name, StatisticsPropertyType.Click);
            try
            {
                // Any failing condition skips the success record: no active context, no layers,
                // clipboard content that is not an ItemCollection3, a declined dialog, or a paste
                // that returns false.
                if (MapContextProvider.Instance.ActiveContext is IMapContext context
                    && context.RasterLayerArray.OfType<ILayer>().Concat(context.SelectedLayers).ToList() is List<ILayer> sources
                    && sources.Count > 0
                    && PropertyClipboard.Instance.ReadProperties is ItemCollection3 clipboard
                    && ShowResultWindow(sources, clipboard)
                    && await PropertyClipboard.Instance.PasteProperties(sources, clipboard))
                {
                    StatisticsManager.SetValue(Name, StatisticsPropertyType.RunResult, RunResultType.Success);
                }
            }
            catch
            {
                // Failure is recorded only when an exception occurs, and the bare throw rethrows
                // it with its original stack trace.
                StatisticsManager.SetValue(Name, StatisticsPropertyType.RunResult, RunResultType.Failure);
                throw;
            }
            finally
            {
                // This runs on every path, so statistics are committed even when no outcome was
                // set.
                StatisticsManager.CommitProperties(Name, false);
            }
        }

        protected override void Dispose()
        {
            PropertyClipboard.Instance.StateChanged -= CopyPasteService_EditSessionChanged;
            GC.SuppressFinalize(this);
        }

        private bool ShowResultWindow(
            IEnumerable<ILayer> rows,
            ItemCollection3 clipboard)
        {
            Dictionary<MapPropertyBase, List<ILayer>> resolvedDic;
            Dictionary<MapPropertyBase, List<ILayer>> unresolvedDic;
            // Splits the clipboard properties into resolved and unresolved dictionaries, each
            // keyed by property and listing the layers it concerns.
            PropertyClipboard.Instance.CheckProperties(rows, clipboard, out resolvedDic, out unresolvedDic);

            var items = new List<CopyPasteResultViewModel.ResultViewModel>();

            var resultVM = new CopyPasteResultViewModel();
            resultVM.AddItems(items);

            // Unresolved entries are listed before attempted ones, and an empty dictionary adds no
            // header.
            if (unresolvedDic.Count > 0)
                AddResults(items, TelroDor.Properties.Resources.PastePropertiesUnresolvedMessage, false, unresolvedDic);
            if (resolvedDic.Count > 0)
                AddResults(items, TelroDor.Properties.Resources.PastePropertiesAttemptedMessage, true, resolvedDic);

            var window = new CopyPasteResultWindow()
            {
                DataContext = resultVM,
                Owner = FrameworkApplication.Current.MainWindow
            };

            StatisticsManager.BeginSetElapsedTimeValue(Name, StatisticsPropertyType.OpenTime);
            var result = window.ShowDialog();

            // A null dialog result counts as declined, so only true lets the paste go ahead.
            return result ?? false;
        }

        private static void AddResults(
            List<CopyPasteResultViewModel.ResultViewModel> list,
            string header,
            bool valid,
            Dictionary<MapPropertyBase, List<ILayer>> dic)
        {
            // Each group is a bold header, then each property indented 10 with its layers as
            // bullets indented 20; valid is applied to every row in the group.
            list.Add(new(header, valid, new Thickness(5d), CopyPasteResultViewModel.HeaderBrush, FontWeights.Bold));
            foreach (var item in dic)
            {
                list.Add(new(item.Key.Name, valid, new Thickness(10d, 5d, 0d, 0d)));
                list.AddRange(item.Value.Select(r => new CopyPasteResultViewModel.ResultViewModel($"•  {r.Name}", valid, new Thickness(20d, 0, 0, 0))));
            }
        }
    }
}
