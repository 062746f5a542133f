/*
 * Gallery entry for AttractFeaturesItem, with every member inherited from BaseGalleryItem<T>.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.AttractFeatures;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class AttractFeaturesGalleryItem : BaseGalleryItem<AttractFeaturesItem>;
