/*
 * Bodyless gallery entry for ConcaveHullItem; all behavior comes from BaseGalleryItem<T>.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.ConcaveHull;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class ConcaveHullGalleryItem : BaseGalleryItem<ConcaveHullItem>;
