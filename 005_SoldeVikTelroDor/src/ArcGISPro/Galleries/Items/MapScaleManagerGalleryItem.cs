/*
 * Gallery entry built from ScaleManagerItem's caption, description, category and icon; clicking
 * runs that command.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.ScaleManager;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;

public sealed class MapScaleManagerGalleryItem : BaseGalleryItem<ScaleManagerItem>
{
    public MapScaleManagerGalleryItem() { }
}
