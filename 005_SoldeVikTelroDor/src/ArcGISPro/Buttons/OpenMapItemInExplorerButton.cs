/*
 * Ribbon button that runs ShowInFolderItem, taking label, tooltip and enabled state from it.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.Search;
using UIM=SoldeVik.TelroDor.UI.Tools.Search.ShowInFolderItem;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class OpenMapItemInExplorerButton : ItemButton<ShowInFolderItem>
{
    public OpenMapItemInExplorerButton() { }
}
