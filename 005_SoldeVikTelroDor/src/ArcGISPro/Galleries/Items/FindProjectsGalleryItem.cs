/*
 * Gallery entry built from FindProjectsItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.FindProjects;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class FindProjectsGalleryItem : BaseGalleryItem<FindProjectsItem>
{
    public FindProjectsGalleryItem() { }
}
