/*
 * Ties CalculateGeometryItem into the gallery through an empty subclass of BaseGalleryItem<T>.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.CalculateGeometry;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class CalculateGeometryGalleryItem : BaseGalleryItem<CalculateGeometryItem>;
