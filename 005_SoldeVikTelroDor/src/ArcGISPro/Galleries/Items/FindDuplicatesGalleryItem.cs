/*
 * Gallery entry built from FindDuplicatesItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.FindDuplicates;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class FindDuplicatesGalleryItem : BaseGalleryItem<FindDuplicatesItem>
{
    public FindDuplicatesGalleryItem() { }
}
