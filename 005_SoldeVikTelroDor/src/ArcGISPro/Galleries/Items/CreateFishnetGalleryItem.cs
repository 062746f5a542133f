/*
 * Gallery entry for CreateFishnetItem that inherits everything from BaseGalleryItem<T>.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.CreateFishnet;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class CreateFishnetGalleryItem : BaseGalleryItem<CreateFishnetItem>;
