/*
 * Defines a view model that adds no members of its own and relies entirely on the base item-list
 * behaviour.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog
{
    public class CatalogRecentViewModel : ItemListControlViewModel
    {
        /// <summary>
        /// Passes the caller's items straight to the base.
        /// </summary>
        public CatalogRecentViewModel(DataSourceItems items) : base(items)
        {
        }
    }
}
