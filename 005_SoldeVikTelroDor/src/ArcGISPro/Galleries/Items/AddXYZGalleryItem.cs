/*
 * Binds AddXYZItem to a bodyless gallery entry; BaseGalleryItem<T> supplies all of its behavior.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.AddXYZ;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class AddXYZGalleryItem : BaseGalleryItem<AddXYZItem>;
