/*
 * Empty sealed gallery entry that binds DataSourceManagerItem from the UI view namespace.
 */
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;
using SoldeVik.TelroDor.UI.View.DataSourceManager;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
public sealed class DataSourceManagerGalleryItem : BaseGalleryItem<DataSourceManagerItem>;
