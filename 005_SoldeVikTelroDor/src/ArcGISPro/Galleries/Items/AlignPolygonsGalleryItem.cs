/*
 * Bodyless sealed gallery entry whose behavior comes from BaseGalleryItem<AlignPolygonsItem>.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.AlignPolygons;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class AlignPolygonsGalleryItem : BaseGalleryItem<AlignPolygonsItem>;
