/*
 * Ribbon button that runs DataSourceManagerItem and takes its label, tooltip and enabled state
 * from it.
 */
using R = SoldeVik.TelroDor.Properties.Resources;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.View.DataSourceManager;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal sealed class DataSourceManagerButton : ItemButton<DataSourceManagerItem>
{
    public DataSourceManagerButton() { }
}
