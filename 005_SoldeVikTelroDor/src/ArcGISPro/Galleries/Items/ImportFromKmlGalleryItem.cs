/*
 * Gallery entry built from ImportFromKmlItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.ImportDataFromKml;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class ImportFromKmlGalleryItem : BaseGalleryItem<ImportFromKmlItem>
{
    public ImportFromKmlGalleryItem()
    {
    }
}
