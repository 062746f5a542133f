/*
 * Puts ConstrainedThiessenPolygonsItem in the gallery through an empty sealed subclass of
 * BaseGalleryItem<T>.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.BuildConstrainedThiessenPolygons;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class ConstrainedThiessenPolygonsGalleryItem : BaseGalleryItem<ConstrainedThiessenPolygonsItem>;
