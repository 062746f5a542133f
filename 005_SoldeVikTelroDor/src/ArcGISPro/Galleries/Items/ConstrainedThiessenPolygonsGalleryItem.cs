using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class ConstrainedThiessenPolygonsGalleryItem : BaseGalleryItem<ConstrainedThiessenPolygonsItem>;
