using ArcGIS.Desktop.Catalog;

namespace SoldeVik.TelroDor.Tools.SmartCatalog;

/// <summary>
/// The catalog item wrapper of a geodatabase other than a file geodatabase.
/// </summary>
internal sealed class GDBItemWrapper(GDBProjectItem item, ItemWrapper parent = null) : ItemWrapper(item, parent)
{
}
