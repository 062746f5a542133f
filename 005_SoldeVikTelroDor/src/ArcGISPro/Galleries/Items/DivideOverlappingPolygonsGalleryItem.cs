/*
 * Gallery entry whose type argument is SplitOverlappingPolygonsItem; the class body adds nothing.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.DivideOverlappingAreas;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class DivideOverlappingPolygonsGalleryItem : BaseGalleryItem<SplitOverlappingPolygonsItem>;
