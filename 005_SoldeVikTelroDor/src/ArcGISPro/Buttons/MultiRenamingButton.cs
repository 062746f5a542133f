/*
 * Ribbon button that runs MultiRenamingItem, labelled and enabled from it.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.MultiRenaming;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class MultiRenamingButton : ItemButton<MultiRenamingItem>
{
    public MultiRenamingButton() { }
}
