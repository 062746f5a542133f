/*
 * Sealed gallery entry that adds no members; BaseGalleryItem<BuildThiessenPolygonsItem> does all
 * the work.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.BuildThiessenPolygons;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class BuildThiessenPolygonsGalleryItem : BaseGalleryItem<BuildThiessenPolygonsItem>;
