/*
 * Gallery entry built from SplitMultipartShapesItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.Multipart2Singlepart;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class SplitMultipartGalleryItem : BaseGalleryItem<SplitMultipartShapesItem>
{
    public SplitMultipartGalleryItem() { }
}
