/*
 * Gallery entry whose type argument is ConvertPolygonsToCenterLinesItem; the class body is empty.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.CenterLines;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class CenterLinesGalleryItem : BaseGalleryItem<ConvertPolygonsToCenterLinesItem>;
