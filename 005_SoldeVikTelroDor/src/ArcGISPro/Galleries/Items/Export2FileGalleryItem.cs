/*
 * Bodyless gallery entry that closes BaseGalleryItem<T> over Export2FileItem.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.Export2File;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class Export2FileGalleryItem : BaseGalleryItem<Export2FileItem>;
