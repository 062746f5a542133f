/*
 * Gallery entry built from TableStatisticsItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.TableStatistics;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class TableStatisticsGalleryItem : BaseGalleryItem<TableStatisticsItem>
{
    public TableStatisticsGalleryItem() { }
}
