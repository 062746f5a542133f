/*
 * Ribbon button that runs DomainManagerItem, labelled and enabled from that item.
 */
using R = SoldeVik.TelroDor.Properties.Resources;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.View.DomainManager;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class DomainManagerButton : ItemButton<DomainManagerItem>
{
    public DomainManagerButton() { }
}
