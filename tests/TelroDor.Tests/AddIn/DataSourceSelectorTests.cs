using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.AlignPolygons;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Utilities;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The data source selector of a tool window: set up over the tool's input parameter and the active map, it hands the layer
    // selected in the map's contents to the parameter (when the option to fill inputs with the selected layers is on).
    [Collection("MapView.Active")]
    public class DataSourceSelectorTests
    {
        [Fact]
        public async Task The_selected_polygon_layer_becomes_the_tools_input()
        {
            var sr = SpatialReferences.WGS84;
            var fields = new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry) };
            var parcels = new FeatureLayer(new FeatureClass(null, new FeatureClassDefinition("parcels", fields, GeometryType.Polygon, sr))) { Name = "parcels" };
            var map = new Map { SpatialReference = sr };
            map.Layers.Add(parcels);
            var view = new MapView(map);
            view.SelectLayers(new[] { parcels });
            MapView.Active = view;
            XtSingleton<BehaviorSettings>.Instance.FillInputWithSelectedLayersFromToc = true;

            try
            {
                var input = (IDataSourceCollection2)new AlignPolygonsTool().Parameters[AlignPolygonsTool.ParameterNames.InputFeatures];
                var page = new DataSourceSelectorViewModelEx(input, MapContextProvider.Instance.ActiveContext);
                await page.Initialize();

                Assert.Equal("parcels", Assert.Single(input.Sources).Identifier);
                Assert.Equal("parcels", page.DataSourcePath);
            }
            finally
            {
                XtSingleton<BehaviorSettings>.Instance.FillInputWithSelectedLayersFromToc = false;
            }
        }
    }
}
