/*
 * Gallery entry built from FindMultipartFeaturesItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.FindMultipartFeatures;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class FillMultipartFeaturesGalleryItem : BaseGalleryItem<FindMultipartFeaturesItem>
{
    public FillMultipartFeaturesGalleryItem() { }
}
