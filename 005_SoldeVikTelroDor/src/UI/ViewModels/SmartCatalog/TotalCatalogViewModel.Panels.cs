using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

// The members of the total catalog that its pane, its view and its other parts call and no part holds, written from their
// callers: the two panels and the selected one, the panels' messages and renames, the catalog's help, and a new file
// geodatabase in the selected panel's folder.
public sealed partial class TotalCatalogViewModel
{
    private ICommand? _viewCommand;

    public CatalogPanelViewModel LeftPanel { get; }

    public CatalogPanelViewModel RightPanel { get; }

    public IEnumerable<CatalogPanelViewModel> Panels => new[] { LeftPanel, RightPanel };

    public event Action? SelectedPanelChanged;

    // The panel the user works in: the view selects it when it is clicked or tabbed to.
    public CatalogPanelViewModel SelectedPanel
    {
        get => RightPanel.IsActive ? RightPanel : LeftPanel;
        set
        {
            if (value == SelectedPanel)
                return;
            LeftPanel.IsActive = value == LeftPanel;
            RightPanel.IsActive = value == RightPanel;
            OnPropertyChanged(nameof(SelectedPanel));
            SelectedPanelChanged?.Invoke();
        }
    }

    // F3 in the view: the properties of the selected item of the selected panel.
    public ICommand ViewCommand => _viewCommand ??= new RelayCommand(
        () => SelectedPanel.SelectedItem?.Item.ShowProperties(), () => SelectedPanel.SelectedItem?.Item.HasProperties == true);

    // The pane was activated: the panels read their folders again (items may have changed meanwhile).
    public void UpdateCurrentPath()
    {
        foreach (var panel in Panels)
            _ = panel.RefreshAsync();
    }

    public void ShowHelp()
    {
        try
        {
            SingletonHolder2255.RecordStart(StatisticsName, StatisticsPropertyType.HelpGeneral);
            LocalizedHelpProvider.Instance.ShowHelp(null, _catalog.HelpId);
        }
        finally
        {
            SingletonHolder2265.RecordEnd(StatisticsName, false);
        }
    }

    private void OnPanelMessageReceived(string message) => messageCallback?.Invoke(message);

    private async void OnPanelItemRenamed(object? sender, ItemRenamedEventArgs e) =>
        await RefreshInactive((CatalogPanelViewModel)sender!, e.NewPath);

    private async void OnPanelItemsChanged(object? sender, ItemsChangedEventArgs e) =>
        await RefreshInactive((CatalogPanelViewModel)sender!, e.Paths);

    // A new file geodatabase in the selected panel's folder, named through the pane's path request (the host's tool makes it).
    private async Task CreateFileGeodatabaseAsync()
    {
        var panel = SelectedPanel;
        var folder = panel.Path;
        if (!CheckAvailability() || string.IsNullOrEmpty(folder))
            return;
        var path = pathRequest?.Invoke(new NewPathViewModel { Label = Resources.NewFGDB_Caption, Path = folder });
        if (string.IsNullOrWhiteSpace(path))
            return;
        await ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.ExecuteToolAsync("management.CreateFileGDB", ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(Path.GetDirectoryName(path), Path.GetFileName(path)));
        await panel.RefreshAsync();
    }
}
