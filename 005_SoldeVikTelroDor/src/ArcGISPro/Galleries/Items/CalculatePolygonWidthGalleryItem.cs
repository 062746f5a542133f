/*
 * Empty sealed subclass of BaseGalleryItem<T> that exposes CalculatePolygonWidthItem as a gallery
 * entry.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.CalculatePolygonWidth;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class CalculatePolygonWidthGalleryItem : BaseGalleryItem<CalculatePolygonWidthItem>;
