/*
 * Sealed, member-less gallery entry closing BaseGalleryItem<T> over ConvexHullItem.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.ConvexHull;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class ConvexHullGalleryItem : BaseGalleryItem<ConvexHullItem>;
