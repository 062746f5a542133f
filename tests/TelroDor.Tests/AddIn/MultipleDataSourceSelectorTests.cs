using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Near;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Utilities;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The multiple data source selector of a tool window (Near's candidate features): set up over the tool's multiple-data-source
    // parameter and the active map, it hands every layer selected in the map's contents to the parameter, one row each;
    // removing a row takes its layer out of the parameter.
    [Collection("MapView.Active")]
    public class MultipleDataSourceSelectorTests
    {
        [Fact]
        public async Task The_selected_layers_become_the_candidate_features_and_a_removed_row_leaves_them()
        {
            var sr = SpatialReferences.WGS84;
            FeatureLayer Layer(string name) => new FeatureLayer(new FeatureClass(null, new FeatureClassDefinition(name,
                new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry) }, GeometryType.Polyline, sr))) { Name = name };
            var roads = Layer("roads");
            var rivers = Layer("rivers");
            var map = new Map { SpatialReference = sr };
            map.Layers.Add(roads);
            map.Layers.Add(rivers);
            map.Layers.Add(Layer("rails"));
            var view = new MapView(map);
            view.SelectLayers(new[] { roads, rivers });
            MapView.Active = view;
            XtSingleton<BehaviorSettings>.Instance.FillInputWithSelectedLayersFromToc = true;

            try
            {
                var candidates = (IDataSourceCollection2)new NearUITool().Parameters[NearParameterName._CANDIDATE_FEATURES];
                var page = new DataSourceMultipleSelectorViewModel(candidates, MapContextProvider.Instance.ActiveContext);
                await page.Initialize();

                Assert.Equal(new[] { "roads", "rivers" }, candidates.Sources.Select(s => s.Identifier));
                Assert.Equal(new[] { "roads", "rivers" }, page.DataSources.Select(row => row.DataSourcePath));

                page.Remove.Execute(page.DataSources[0]);

                Assert.Equal("rivers", Assert.Single(candidates.Sources).Identifier);
                Assert.Equal("rivers", Assert.Single(page.DataSources).DataSourcePath);
            }
            finally
            {
                XtSingleton<BehaviorSettings>.Instance.FillInputWithSelectedLayersFromToc = false;
            }
        }
    }
}
