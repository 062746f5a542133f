/*
 * Plain holder that pairs a source workspace path and name with a target workspace path and name;
 * it has no behaviour of its own.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;

using SoldeVik.TelroDor.Tools.DataSourceManager;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Internal
{
    public sealed class LayerSourceInfo
    {
        public DataSourcePath SourceWorkspace { get; set; }
        public DataSourcePath TargetWorkspace { get; set; }
        public string SourceName { get; set; }
        public string TargetName { get; set; }
    }
}
