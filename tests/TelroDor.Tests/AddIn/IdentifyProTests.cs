using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.Tools.IdentifyPro.Location;
using SoldeVik.TelroDor.UI.Tools.IdentifyPro;
using SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Identify Pro: an identified feature (the record the tool makes for a layer's object id) listed under its layer, named by its
    // object id, its geometry tab reading the feature's shape. The pane's view model and the tool's identify rectangle are WPF
    // (a collection view, screen points) and don't run here.
    [Collection("MapView.Active")]
    public class IdentifyProTests
    {
        [Fact]
        public async Task An_identified_feature_shows_its_shape_in_the_geometry_tab()
        {
            var sr = SpatialReferenceBuilder.CreateSpatialReference(3857);
            var fields = new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry) };
            var wells = new FeatureClass(null, new FeatureClassDefinition("wells", fields, GeometryType.Point, sr));
            var buffer = wells.CreateRowBuffer();
            buffer["Shape"] = MapPointBuilderEx.CreateMapPoint(1200.5, 3400.25, sr);
            long oid;
            using (var row = wells.CreateRow(buffer))
                oid = row.GetObjectID();
            var layer = new FeatureLayer(wells) { Name = "wells" };
            var map = new Map { SpatialReference = sr };
            map.Layers.Add(layer);
            MapView.Active = new MapView(map);

            var tocItem = IdentifyProTool.MakeTocItem(layer);
            var record = new FeatureLayerGeometry(tocItem, oid);
            var owner = new TocItemViewModel(record.Source, null);
            var identified = new IdentifyObjectViewModel(record, owner, false, null);

            Assert.Equal("wells", owner.Model.Name);
            Assert.Equal(oid.ToString(), identified.Name);
            Assert.True(identified.Geometry.IsSupported);
            var values = (await identified.Geometry.Attributes).Select(x => x.Value).ToList();
            Assert.Equal("Point", values[0]);
            Assert.Contains(1200.5, values);
            Assert.Contains(3400.25, values);
        }

        [Fact]
        public async Task A_feature_lists_the_features_of_a_related_layer_whose_text_key_matches_its_own()
        {
            var sr = SpatialReferenceBuilder.CreateSpatialReference(3857);
            var fields = new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry), new Field("CODE", FieldType.String) };
            FeatureLayer MakeLayer(string name, params string[] codes)
            {
                var features = new FeatureClass(null, new FeatureClassDefinition(name, fields, GeometryType.Point, sr));
                foreach (var code in codes)
                {
                    var buffer = features.CreateRowBuffer();
                    buffer["Shape"] = MapPointBuilderEx.CreateMapPoint(1, 2, sr);
                    buffer["CODE"] = code;
                    features.CreateRow(buffer).Dispose();
                }
                var layer = new FeatureLayer(features) { Name = name };
                layer.SetDataConnection(new ArcGIS.Core.CIM.CIMStandardDataConnection { Dataset = name });
                layer.SetDefinition(new ArcGIS.Core.CIM.CIMFeatureLayer { FeatureTable = new ArcGIS.Core.CIM.CIMFeatureTable() });
                return layer;
            }
            var wells = MakeLayer("wells", "W-1");
            var pumps = MakeLayer("pumps", "W-2", "W-1");
            ((ArcGIS.Core.CIM.CIMFeatureLayer)wells.GetDefinition()).FeatureTable.Relates = new ArcGIS.Core.CIM.CIMRelateInfoBase[]
            {
                new ArcGIS.Core.CIM.CIMRelateInfo { DataConnection = pumps.GetDataConnection(), PrimaryKey = "CODE", ForeignKey = "CODE" }
            };
            var map = new Map { SpatialReference = sr };
            map.Layers.Add(wells);
            map.Layers.Add(pumps);
            MapView.Active = new MapView(map);

            var record = new FeatureLayerGeometry(IdentifyProTool.MakeTocItem(wells), 1);
            var related = await record.GetRelatedRecordsAsync();

            Assert.Equal(2L, Assert.Single(related).ObjectId);
        }

        [Fact]
        public async Task A_group_layer_is_listed_with_its_layers_as_its_children()
        {
            var sr = SpatialReferenceBuilder.CreateSpatialReference(3857);
            var fields = new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry) };
            var map = new Map { SpatialReference = sr };
            var group = LayerFactory.Instance.CreateGroupLayer(map, 0, "network");
            foreach (var name in new[] { "valves", "pipes" })
                LayerFactory.Instance.CreateLayer<FeatureLayer>(new FeatureLayerCreationParams(new FeatureClass(null, new FeatureClassDefinition(name, fields, GeometryType.Point, sr))) { Name = name }, group);
            MapView.Active = new MapView(map);

            // the pane's layer list: the tool's identifiable items, a group (an item source) with its identifiable items under it
            var listed = (await new IdentifyProTool().GetItemsAsync()).Where(IdentifyProViewModel.IsIdentifiable).ToList();

            var listedGroup = Assert.IsAssignableFrom<IItemSource>(Assert.Single(listed));
            Assert.Equal("network", listed[0].Name);
            Assert.Equal(new[] { "pipes", "valves" }, listedGroup.Items.Where(IdentifyProViewModel.IsIdentifiable).Select(x => x.Name));
        }

        [Fact]
        public async Task A_polygon_s_extent_is_copied_as_its_bounds()
        {
            var sr = SpatialReferenceBuilder.CreateSpatialReference(3857);
            var fields = new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry) };
            var parcels = new FeatureClass(null, new FeatureClassDefinition("parcels", fields, GeometryType.Polygon, sr));
            var buffer = parcels.CreateRowBuffer();
            buffer["Shape"] = PolygonBuilderEx.CreatePolygon(new[] { MapPointBuilderEx.CreateMapPoint(0, 0, sr),
                MapPointBuilderEx.CreateMapPoint(0, 10, sr), MapPointBuilderEx.CreateMapPoint(20, 10, sr), MapPointBuilderEx.CreateMapPoint(20, 0, sr) }, sr);
            long oid;
            using (var row = parcels.CreateRow(buffer))
                oid = row.GetObjectID();
            var layer = new FeatureLayer(parcels) { Name = "parcels" };
            var map = new Map { SpatialReference = sr };
            map.Layers.Add(layer);
            MapView.Active = new MapView(map);
            var record = new FeatureLayerGeometry(IdentifyProTool.MakeTocItem(layer), oid);
            var identified = new IdentifyObjectViewModel(record, new TocItemViewModel(record.Source, null), false, null);

            // the geometry tab's copy commands put each attribute's text on the clipboard
            var extent = (await identified.Geometry.Attributes).OfType<EnvelopeAttributeViewModel>().Single().ToString();

            foreach (var bound in new[] { "XMin: 0", "XMax: 20", "YMin: 0", "YMax: 10" })
                Assert.Contains(bound, extent);
        }

        [Fact]
        public async Task A_bookmark_of_identified_features_takes_the_first_name_no_bookmark_of_the_map_has()
        {
            var sr = SpatialReferenceBuilder.CreateSpatialReference(3857);
            var fields = new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry) };
            var wells = new FeatureClass(null, new FeatureClassDefinition("wells", fields, GeometryType.Point, sr));
            var buffer = wells.CreateRowBuffer();
            buffer["Shape"] = MapPointBuilderEx.CreateMapPoint(10, 20, sr);
            long oid;
            using (var row = wells.CreateRow(buffer))
                oid = row.GetObjectID();
            var layer = new FeatureLayer(wells) { Name = "wells" };
            var map = new Map { SpatialReference = sr };
            map.Layers.Add(layer);
            map.AddBookmark(new ArcGIS.Core.CIM.CIMBookmark { Name = "wells" });
            map.AddBookmark(new ArcGIS.Core.CIM.CIMBookmark { Name = "wells _1" });
            MapView.Active = new MapView(map);

            await new IdentifyProTool().CreateBookmarkAsync("wells", new IFeatureRecord[] { new FeatureLayerGeometry(IdentifyProTool.MakeTocItem(layer), oid) });

            Assert.Equal(new[] { "wells", "wells _1", "wells _2" }, map.GetBookmarks().Select(x => x.Name));
        }

        [Fact]
        public async Task The_location_of_a_projected_map_is_offered_in_linear_angular_and_spatial_reference_units_and_shown_in_meters()
        {
            EmptyWpfTypes.Register(); // the tool keeps the pointer's screen point (WPF)
            MapView.Active = new MapView(new Map { SpatialReference = SpatialReferenceBuilder.CreateSpatialReference(3857) });

            var (unit, units) = await LocationUnits();

            Assert.Equal(DisplayUnitsType.Meters, unit);
            Assert.DoesNotContain(DisplayUnitsType.Unknown, units);
            Assert.Contains(DisplayUnitsType.Feet, units);
            Assert.Contains(DisplayUnitsType.DecimalDegrees, units);
        }

        // The map has no display unit format here, so the tool falls back to its own unit for the map's spatial reference.
        private static async Task<(DisplayUnitsType Unit, DisplayUnitsType[] Units)> LocationUnits()
        {
            var location = new LocationTool();
            for (int i = 0; i < 100 && location.Unit == DisplayUnitsType.Unknown; i++)
                await Task.Delay(50);
            return (location.Unit, location.Units);
        }

        [Fact]
        public async Task Identify_Pro_s_command_switches_its_map_tool_on_and_then_off()
        {
            var command = new IdentifyProItem(); // as the tools navigator runs it (its Execute: the map tool checks the licence when it identifies)

            await command.Execute();
            Assert.True(command.IsChecked);
            await command.Execute();
            Assert.False(command.IsChecked);
        }
    }
}
