using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Align polygons and Attract features: the tools hand their layers to FeatureAligner / BaselineCrossingTransformer. Their ExecuteAsync
    // makes the output through the host's geoprocessing (not run by the stand-in) and its feature loop formats its progress text from an
    // absent resource; so the setup ExecuteAsync runs (RunSetupAsync) is called here, then what the loop does for a feature: the shape aligned
    // against the index of the baselines (BuildAlignedGeometry).
    public class AlignToolTests
    {
        private static readonly SpatialReference Sr = SpatialReferenceBuilder.CreateSpatialReference(3857);

        private static MapPoint P(double x, double y) => MapPointBuilderEx.CreateMapPoint(x, y, Sr);

        private static FeatureClassSource Features(GeometryType type, params Geometry[] shapes)
        {
            var featureClass = new FeatureClass(new Geodatabase("/tmp/align.gdb"), new FeatureClassDefinition("f" + Guid.NewGuid().ToString("N"),
                new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }, type, Sr));
            foreach (var shape in shapes)
            {
                var buffer = featureClass.CreateRowBuffer();
                buffer["SHAPE"] = shape;
                featureClass.CreateRow(buffer);
            }
            return new FeatureClassSource(featureClass);
        }

        private static async Task<Geometry> Align(FeatureAligner aligner, Geometry shape)
        {
            var setup = new FeatureAligner.SetupContext { owner = aligner, cancelTracker = new GridToolTests.Tracker(), layer = aligner.SourceLayer };
            await setup.RunSetupAsync();
            void Set(string field, object value) => typeof(FeatureAligner).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(aligner, value);
            var target = aligner.TargetLayer;
            var density = new FeatureDensityProvider(FeatureClassResolver2.GetFeatureClass(target), null);
            Set("measurer", new GeodesicMeasurer(aligner.SpatialReference, false));
            Set("targetReader", new FeatureGeometryReader(target, null, false));
            Set("densityProvider", density);
            return (Geometry)typeof(FeatureAligner).GetMethod("BuildAlignedGeometry", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(aligner, new object[] { density.QueryFeatureGrid(target, aligner.TargetIsValid), shape, aligner.SpatialReference });
        }

        private static T Worker<T>(FeatureClassSource input, FeatureClassSource baselines) where T : FeatureAligner, new() =>
            new T { SourceLayer = input, TargetLayer = baselines, SourceName = "out", TargetName = "/tmp/align-none.gdb" };

        [Fact]
        public async Task Align_polygons_turns_a_polygon_parallel_to_the_nearest_baseline()
        {
            double c = Math.Cos(0.2), s = Math.Sin(0.2);
            Polygon square = PolygonBuilderEx.CreatePolygon(new[] { (-2, -2), (-2, 2), (2, 2), (2, -2) }.Select(v => P(50 + v.Item1 * c - v.Item2 * s, 10 + v.Item1 * s + v.Item2 * c)).ToList(), Sr);

            var aligned = (Polygon)await Align(Worker<FeatureAligner>(Features(GeometryType.Polygon, square), Features(GeometryType.Polyline,
                PolylineBuilderEx.CreatePolyline(new[] { P(0, 0), P(100, 0) }, Sr))), square);

            var points = aligned.Points.ToList();
            Assert.Equal(16, aligned.Area, 6);
            Assert.All(points.Zip(points.Skip(1)), e => Assert.True(Math.Min(Math.Abs(e.First.X - e.Second.X), Math.Abs(e.First.Y - e.Second.Y)) < 1e-6));
        }

        [Fact]
        public async Task Attract_features_moves_a_point_onto_the_nearest_baseline()
        {
            var moved = (MapPoint)await Align(Worker<BaselineCrossingTransformer>(Features(GeometryType.Point, P(50, 5)), Features(GeometryType.Polyline,
                PolylineBuilderEx.CreatePolyline(new[] { P(0, 0), P(100, 0) }, Sr), PolylineBuilderEx.CreatePolyline(new[] { P(0, 20), P(100, 20) }, Sr))), P(50, 5));

            Assert.Equal((50d, 0d), (Math.Round(moved.X, 6), Math.Round(moved.Y, 6)));
        }

        [Fact]
        public async Task Align_and_attract_refuse_a_missing_input_or_output_name()
        {
            var baselines = Features(GeometryType.Polyline, PolylineBuilderEx.CreatePolyline(new[] { P(0, 0), P(100, 0) }, Sr));
            var noInput = Worker<FeatureAligner>(null, baselines);
            var noName = Worker<BaselineCrossingTransformer>(Features(GeometryType.Point, P(1, 1)), baselines);
            noName.SourceName = "";

            await Assert.ThrowsAsync<ArgumentException>(() => noInput.ExecuteAsync(new GridToolTests.Tracker()));
            await Assert.ThrowsAsync<ArgumentException>(() => noName.ExecuteAsync(new GridToolTests.Tracker()));
        }
    }
}
