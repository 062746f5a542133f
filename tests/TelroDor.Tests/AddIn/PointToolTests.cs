using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.DispersePoints;
using SoldeVik.TelroDor.Tools.RandomSamplingPoints;
using Xunit;
using SortOrder = SoldeVik.TelroDor.Enums.SortOrder;

namespace TelroDor.Tests.AddIn
{
    // The point tools' workers (disperse points, random sampling, sort features) on feature classes held by the SDK stand-in.
    public class PointToolTests : IDisposable
    {
        private readonly string _root = System.IO.Directory.CreateTempSubdirectory("points").FullName;

        public void Dispose() => System.IO.Directory.Delete(_root, true);

        private static readonly SpatialReference Sr = SpatialReferenceBuilder.CreateSpatialReference(3857);

        private static FeatureClass Points(params Field[] fields) => new FeatureClass(null, new FeatureClassDefinition("points",
            new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }.Concat(fields), GeometryType.Point, Sr));

        private static List<MapPoint> Shapes(FeatureClass featureClass) =>
            featureClass.Search().AsFeatures().Select(feature => (MapPoint)feature.GetShape()).ToList();

        [Fact]
        public void Disperse_points_lays_a_group_on_one_spot_out_on_a_ring()
        {
            var group = Enumerable.Range(1, 4).Select(i => new PointKey { Index = i, Point = new PointD { X = 10, Y = 10 } }).ToList();

            new CircleLayout().ApplyLayout(group, 2, 0.5);

            Assert.All(group, key => Assert.Equal(2, Math.Sqrt(Math.Pow(key.Point.X - 10, 2) + Math.Pow(key.Point.Y - 10, 2)), 6));
            Assert.Equal(4, group.Select(key => (Math.Round(key.Point.X, 6), Math.Round(key.Point.Y, 6))).Distinct().Count());
        }

        [Fact]
        public async System.Threading.Tasks.Task Disperse_points_offers_the_distance_units_of_its_inputs_spatial_reference()
        {
            // The tool's update handlers (and its validation and Execute) find its parameters under its parameter names.
            string gdbPath = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(_root, "disperse")).FullName;
            var gdb = new Geodatabase(new FileGeodatabaseConnectionPath(new Uri(gdbPath)));
            gdb.Add(new FeatureClass(gdb, new FeatureClassDefinition("points", new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }, GeometryType.Point, Sr)));
            var tool = new DispersePointsTool();
            var radius = (LinearUnitParameter)tool.Parameters[DispersePointsTool.ParameterNames.Radius];
            Assert.Contains(SoldeVik.TelroDor.Units.Degree, radius.AvailableUnits);

            await ((SourceItemList)tool.Parameters[DispersePointsTool.ParameterNames.InputFeatures]).AddFileAsync(System.IO.Path.Combine(gdbPath, "points"));

            Assert.DoesNotContain(SoldeVik.TelroDor.Units.Degree, radius.AvailableUnits);
            Assert.Contains(SoldeVik.TelroDor.Units.Meters, radius.AvailableUnits);
        }

        [Theory]
        [InlineData(RandomizationType.RANDOM, 0)]
        [InlineData(RandomizationType.QUASI_RANDOM, 50)] // the level is a percentage of each tile
        public void Random_sampling_writes_the_points_asked_for_inside_the_extent_and_apart(RandomizationType randomization, double level)
        {
            var output = Points();
            var settings = new RandomSamplingSettings
            {
                Extent = EnvelopeBuilderEx.CreateEnvelope(0, 0, 100, 100, Sr),
                PointCount = 10,
                NumberUnits = PointNumberUnits.Total,
                Randomization = randomization,
                RandomizationLevel = level,
                MinDistance = 5,
                DistanceUnits = Units.Meters
            };
            var tool = new RandomSamplingInExtentTool(settings);

            typeof(RandomSamplingInExtentTool).GetMethod("ProcessFeatureClass", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(tool, new object[] { output, new GridToolTests.Tracker() });

            var points = Shapes(output);
            Assert.Equal(10, points.Count);
            Assert.All(points, p => Assert.True(p.X >= 0 && p.X <= 100 && p.Y >= 0 && p.Y <= 100));
            Assert.All(points, p => Assert.All(points.Where(q => q != p), q => Assert.True(Math.Sqrt(Math.Pow(p.X - q.X, 2) + Math.Pow(p.Y - q.Y, 2)) >= 5)));
        }

        [Fact]
        public void Random_sampling_refuses_an_output_without_a_name()
        {
            var settings = new RandomSamplingSettings { OutputPath = "/data/out.gdb/", Extent = EnvelopeBuilderEx.CreateEnvelope(0, 0, 1, 1, Sr) };

            Assert.Throws<InvalidOperationException>(() => new RandomSamplingInExtentTool(settings).ValidateParameters());
        }

        [Fact]
        public void Sort_features_keeps_each_sortable_field_once_and_drops_the_others()
        {
            var input = new FeatureClassSource(Points(new Field("V", FieldType.Integer), new Field("B", FieldType.Blob)));
            var sortState = new SortState();

            sortState.SortCollection.ApplySortOrder(input, new[]
            {
                new KeyValuePair<string, SortOrder>("V", SortOrder.DESCENDING), new KeyValuePair<string, SortOrder>("B", SortOrder.ASCENDING),
                new KeyValuePair<string, SortOrder>("MISSING", SortOrder.ASCENDING), new KeyValuePair<string, SortOrder>("V", SortOrder.ASCENDING)
            });

            var sort = Assert.Single(sortState.SortCollection.ToFieldList());
            Assert.Equal(("V", SortOrder.DESCENDING), (sort.FieldName, sort.SortOrder));
        }
    }
}
