/*
 * Gallery entry built from Export2GpxItem's caption, description, category and icon; clicking runs
 * that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.ExportToGpx;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class Export2GpxGalleryItem : BaseGalleryItem<Export2GpxItem>
{
    public Export2GpxGalleryItem() { }
}
