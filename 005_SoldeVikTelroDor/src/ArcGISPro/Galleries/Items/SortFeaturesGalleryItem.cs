/*
 * Gallery entry built from SortFeaturesItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.SortFeatures;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class SortFeaturesGalleryItem : BaseGalleryItem<SortFeaturesItem>
{
    public SortFeaturesGalleryItem() { }
}
