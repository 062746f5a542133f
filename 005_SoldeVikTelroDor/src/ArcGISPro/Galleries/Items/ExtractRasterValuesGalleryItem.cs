/*
 * Gallery entry built from ExtractRasterValuesItem's caption, description, category and icon;
 * clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.ExtractRasterValues;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class ExtractRasterValuesGalleryItem : BaseGalleryItem<ExtractRasterValuesItem>
{
    public ExtractRasterValuesGalleryItem() { }
}
