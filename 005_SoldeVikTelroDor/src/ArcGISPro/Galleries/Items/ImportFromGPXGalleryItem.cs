/*
 * Gallery entry built from ImportFromGpxItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.ImportFromGpx;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class ImportFromGPXGalleryItem : BaseGalleryItem<ImportFromGpxItem>
{
    public ImportFromGPXGalleryItem() { }
}
