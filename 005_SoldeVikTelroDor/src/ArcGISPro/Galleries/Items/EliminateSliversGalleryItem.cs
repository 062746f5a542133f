/*
 * Gallery entry for EliminateSliversItem that declares no members of its own.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.Tools.EliminateSlivers;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class EliminateSliversGalleryItem : BaseGalleryItem<EliminateSliversItem>;
