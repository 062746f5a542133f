/*
 * Sealed gallery entry that binds EraseFeaturesItem through BaseGalleryItem<T> and adds nothing.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.EraseFeatures;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class EraseFeaturesGalleryItem : BaseGalleryItem<EraseFeaturesItem>;
