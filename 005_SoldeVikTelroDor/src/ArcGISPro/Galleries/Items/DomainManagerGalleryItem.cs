/*
 * Sealed gallery entry for DomainManagerItem; all behavior comes from BaseGalleryItem<T>.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.View.DomainManager;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class DomainManagerGalleryItem : BaseGalleryItem<DomainManagerItem>;
