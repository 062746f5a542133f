/*
 * Gallery entry built from SplitLayerByAttributesItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.SplitLayerByAttributes;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class SplitLayerByAttributesGalleryItem : BaseGalleryItem<SplitLayerByAttributesItem>
{
    public SplitLayerByAttributesGalleryItem() { }
}
