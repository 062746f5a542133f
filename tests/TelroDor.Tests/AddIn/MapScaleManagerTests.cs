using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ScaleManager;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Map scale manager: behind the licence check its window reads the active map through MapContextProvider and asks the tool
    // for the scale range its layers and label classes span, then sets a layer's scale bounds through the tool.
    [Collection("MapView.Active")]
    public class MapScaleManagerTests
    {
        private static readonly SpatialReference Sr = SpatialReferences.WGS84;

        [Fact]
        public async Task The_range_spans_the_layers_and_label_classes_and_a_layer_takes_the_bounds_set()
        {
            var fields = new[] { new Field("OBJECTID", FieldType.OID), new Field("Shape", FieldType.Geometry) };
            var parcels = new FeatureClass(null, new FeatureClassDefinition("parcels", fields, GeometryType.Polygon, Sr));
            var buffer = parcels.CreateRowBuffer();
            buffer["Shape"] = EnvelopeBuilderEx.CreateEnvelope(0, 0, 10, 10, Sr);
            parcels.CreateRow(buffer);
            var roads = new FeatureLayer(parcels) { Name = "roads" };
            roads.SetMinScale(50000);
            roads.SetMaxScale(60);
            roads.AddLabelClass("names");
            roads.LabelClasses[0].SetMinimumScale(80000);
            var map = new Map { SpatialReference = Sr };
            map.Layers.Add(roads);
            map.Tables.Add(new StandaloneTable { Name = "owners" });
            MapView.Active = new MapView(map) { Extent = EnvelopeBuilderEx.CreateEnvelope(0, 0, 5, 5, Sr), Camera = new Camera { Scale = 10000 } };

            var context = MapContextProvider.Instance.ActiveContext;
            Assert.Equal(10000, MapScaleManagerTool.GetCurrentScale(context));
            Assert.Equal(84000, await MapScaleManagerTool.GetMinimumScale(context.Map)); // the label class's 80000, plus 5 %
            Assert.Equal(57, await MapScaleManagerTool.GetMaximumScale(context.Map));    // the layer's 60, less 5 %

            var layer = (await context.Map.Layers.ToList()).Single();
            MapScaleManagerTool.SetMinimumScale(layer, 25000);
            MapScaleManagerTool.SetMaximumScale(layer, 500);
            Assert.True(SpinWait.SpinUntil(() => roads.MinScale == 25000 && roads.MaxScale == 500, 5000));

            // A table has no scale range: the tool refuses to set one.
            var table = (await context.Map.RasterLayers.ToList()).Single();
            Assert.Throws<ArgumentNullException>(() => MapScaleManagerTool.SetMinimumScale(table, 1000));
        }
    }
}
