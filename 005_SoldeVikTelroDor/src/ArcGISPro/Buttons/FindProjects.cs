/*
 * Buttons that run FindProjectsItem; the context variants set where their item initializes from.
 */
using System.Windows;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.FindProjects;

namespace SoldeVik.TelroDor.ArcGISPro.Buttons;

internal abstract class BaseFindProjectsButton : ItemButton<FindProjectsItem>
{
    protected BaseFindProjectsButton() { }
}

internal sealed class FindProjectsButton : BaseFindProjectsButton;

internal sealed class FindProjectsMapContextButton : BaseFindProjectsButton
{
    public FindProjectsMapContextButton()
    {
        // Set after the base constructor has created this button's own item, so it affects only
        // this instance.
        item.InitializeFrom = ExtentSource2.FromMap;
    }
}

internal sealed class FindProjectsCatalogContextButton : BaseFindProjectsButton
{
    public FindProjectsCatalogContextButton()
    {
        item.InitializeFrom = ExtentSource2.FromCatalog;
    }
}
