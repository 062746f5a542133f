using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

/// <summary>
/// The total catalog's folder connections (written from its caller): the folders (and databases) chosen in the host's item
/// dialog are connected to the project, then the panels read their folders again.
/// </summary>
internal static class ConnectionFolders
{
    public static async Task AskAndAdd(IEnumerable<CatalogPanelViewModel> panels, ILongOperationHandler longOperationHandler)
    {
        var dialog = new OpenItemDialog { MultiSelect = true };
        if (dialog.ShowDialog() != true)
            return;
        var folders = dialog.Items.Select(x => ItemFactory.Instance.Create(x.Path)).OfType<IProjectItem>().ToArray();
        await longOperationHandler.RunLongOperation(new Operation
        {
            Name = Resources.ConnectToFolder_Caption,
            Action = _ => QueuedTask.Run(() =>
            {
                foreach (var folder in folders)
                    Project.Current.AddItem(folder);
            })
        });
        foreach (var panel in panels)
            await panel.RefreshAsync();
    }
}
