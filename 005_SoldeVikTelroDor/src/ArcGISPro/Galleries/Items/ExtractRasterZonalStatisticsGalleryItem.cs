/*
 * Gallery entry built from ExtractRasterZonalStatisticsItem's caption, description, category and
 * icon; clicking runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.ExtractRasterZonalStatistics;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class ExtractRasterZonalStatisticsGalleryItem : BaseGalleryItem<ExtractRasterZonalStatisticsItem>
{
    public ExtractRasterZonalStatisticsGalleryItem() { }
}
