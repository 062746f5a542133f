/*
 * Bodyless gallery entry that closes BaseGalleryItem<T> over DispersePointsItem.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.DispersePoints;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class DispersePointsGalleryItem : BaseGalleryItem<DispersePointsItem>;
