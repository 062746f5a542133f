/*
 * Runs two commands of a two-panel catalog: repairing the geometry of the dataset behind the first
 * selected item, and copying the selected copyable items from the active panel into the other
 * panel's current location. Both commands do nothing unless IsAvailable is true. Each records a
 * statistics entry once it has real work to do, and reports exceptions instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Options;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

public sealed partial class TotalCatalogViewModel : BaseViewModel, ITotalCatalogViewModel, IAvailabilityChecker, IHelp
{
    public async Task RepairGeometry()
    {
        if (!IsAvailable) return;
        try
        {
            try
            {
                var item = ActivePanel.SelectedItems.FirstOrDefault();
                if (item is null) return;
                Statistics.Instance.AddStatistics(StatisticsName, StatisticsPropertyType.RepairGeometry);
                string dataset = item.GetPath();
                var group = new Dictionary<string, Action<object>>
                {
                    {"RecreateSpatialIndex", ToggleGisItemsAsync}
                };
                // The dictionary maps the "RecreateSpatialIndex" key to a callback that refreshes
                // the active panel.
                await DbManager.RepairGeometry(dataset, group);
            }
            catch (Exception ex)
            {
                ExceptionManager.CatchException(ex);
            }
        }
        finally
        {
            // Runs on every exit path, including the early return when nothing is selected, which
            // happens before AddStatistics is called.
            Statistics.Instance.EndStatistics(StatisticsName, false);
        }
    }

    /// <summary>
    /// The signature matches Action&lt;object&gt;, and the argument is ignored. The caller gets no
    /// task to await for the refresh.
    /// </summary>
    private async void ToggleGisItemsAsync(object _)
    {
        await ActivePanel.RefreshAsync();
    }

    public async Task Copy()
    {
        if (!IsAvailable) return;
        try
        {
            try
            {
                var sourcePanel = ActivePanel;
                // If the active panel is LeftPanel, the target is RightPanel; otherwise the target
                // is LeftPanel.
                var targetPanel = sourcePanel != LeftPanel ? LeftPanel : RightPanel;
                var items = sourcePanel.SelectedItems.Where(x => x.IsCopyable()).Select(x => x.AsWrapper()).ToArray();
                int count = items.Length;
                if (count == 0) return;
                var targetItem = targetPanel.GetItem();
                string containerPath = targetItem.GetPath();
                // Pastes into the target item itself if it accepts pastes, otherwise into its
                // parent; if neither does, the copy stops silently.
                var container = targetItem as ICatalogPaster ?? targetItem.Parent as ICatalogPaster;

                if (container is null) return;
                if (!CanPasteItems(items, container, targetItem))
                {
                    NotificationHelper.ShowError("Error,  the destination folder already contains the same named file(s)", null);
                    return;
                }

                bool multiple = count > 1;
                string name = items[0].Name;
                // With 3 items, the header reads "3 items selected" and the path is the container
                // path. With one item "a" in "C:\x", they read "a" and "C:\x\a".
                string subtitle = multiple ? $"{items.Length} items selected" : name;
                string windowSubtitle = multiple ? containerPath : $"{containerPath}\\{name}";
                var model = new NewPathViewModel
                {
                    Header = subtitle,
                    Path = windowSubtitle,
                    IsCopy = true
                };

                string? destination = SelectNewPath(model);
                // Messages are cleared even when the dialog is cancelled. The returned path is
                // only tested for blankness; CopyItems receives the container and target item.
                ClearMessages();
                if (string.IsNullOrWhiteSpace(destination)) return;
                Statistics.Instance.AddStatistics(StatisticsName, StatisticsPropertyType.Copy);
                await RunProgress("Copying items...", token => CopyItems(items, container, targetItem, token));
                await targetPanel.RefreshAsync();

                // When both panels show the same path, the source panel is refreshed too, so it
                // also lists the new items.
                if (FileSystemCommonUtils.AreEqual(sourcePanel.GetItem().GetPath(), targetPanel.GetItem().GetPath()))
                    await sourcePanel.RefreshAsync();
            }
            catch (Exception ex)
            {
                NotificationHelper.ShowError("Copy failed.", ex);
            }
        }
        finally
        {
            Statistics.Instance.EndStatistics(StatisticsName, false);
        }
    }
}
