using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Near (update the input): NearUpdateTool hands its options to FieldSetupOperation, which finds the near fields of the input
    // (PrepareAsync) and runs SelectionLayer over its features; SelectionLayer's run stops first on its progress text (an absent resource),
    // so its processor is driven feature by feature here, as the run does. 006 declares FeatureSource and ExportOptions too: they go unnamed.
    public class NearTests
    {
        private static readonly SpatialReference Sr = SpatialReferenceBuilder.CreateSpatialReference(3857);

        private static FeatureClass Features(GeometryType type, Field[] fields, params Geometry[] shapes)
        {
            var featureClass = new FeatureClass(new Geodatabase("/tmp/near.gdb"), new FeatureClassDefinition("f" + Guid.NewGuid().ToString("N"),
                new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }.Concat(fields), type, Sr));
            foreach (var shape in shapes)
            {
                var buffer = featureClass.CreateRowBuffer();
                buffer["SHAPE"] = shape;
                featureClass.CreateRow(buffer);
            }
            return featureClass;
        }

        private static Polyline Road(double y) => PolylineBuilderEx.CreatePolyline(new[] { MapPointBuilderEx.CreateMapPoint(0, y, Sr), MapPointBuilderEx.CreateMapPoint(100, y, Sr) }, Sr);

        // The processor Near update runs on each input feature: the field setup prepares the output fields, and the selection layer
        // over its field map makes the processor, as the tool's operation does.
        private static async Task<FeatureOperation.FeatureProcessor> Processor(OperationOptions options)
        {
            var operation = new FieldSetupOperation(options);
            await (Task)typeof(FieldSetupOperation).GetMethod("PrepareAsync", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(operation, new object[] { new GridToolTests.Tracker() });
            var layer = new SelectionLayer(options.InputSource, options.CandidateSources,
                (FieldMap)typeof(FieldSetupOperation).GetField("_fieldMap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(operation), options.Options, false);
            return (FeatureOperation.FeatureProcessor)typeof(SelectionLayer).GetMethod("CreateProcessor", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(layer, new object[] { new GridToolTests.Tracker() });
        }

        [Fact]
        public async Task Near_update_writes_the_id_of_and_distance_to_the_nearest_feature_within_the_radius()
        {
            FeatureClass wells = Features(GeometryType.Point, new[] { new Field("NEAR_FID", FieldType.Integer), new Field("NEAR_DIST", FieldType.Double) },
                MapPointBuilderEx.CreateMapPoint(10, 3, Sr), MapPointBuilderEx.CreateMapPoint(50, 18, Sr), MapPointBuilderEx.CreateMapPoint(20, 200, Sr));
            var options = new OperationOptions
            {
                InputSource = new FeatureClassSource(wells),
                CandidateSources = new[] { new FeatureClassSource(Features(GeometryType.Polyline, Array.Empty<Field>(), Road(0), Road(20))) },
                Options = new()
                {
                    Tolerance = 50, MeasurementType = LengthMeasurementType.Planar,
                    ShowFid = true, FidFieldName = "NEAR_FID", ShowDistance = true, DistanceFieldName = "NEAR_DIST"
                }
            };
            var processor = await Processor(options);

            foreach (Feature feature in wells.Search().AsFeatures().ToList())
                processor.ProcessFeature(feature, null);

            var written = wells.Search().AsFeatures().Select(f => (Convert.ToInt64(f["NEAR_FID"]), Math.Round(Convert.ToDouble(f["NEAR_DIST"]), 6))).ToList();
            Assert.Equal(new[] { (1L, 3d), (2L, 2d), (-1L, -1d) }, written);
        }

        [Fact]
        public async Task Near_update_cuts_a_dataset_path_longer_than_its_text_field_to_the_field_length_from_its_start()
        {
            FeatureClass wells = Features(GeometryType.Point, new[] { new Field("NEAR_PATH", FieldType.String, length: 8) }, MapPointBuilderEx.CreateMapPoint(10, 3, Sr));
            var roads = new FeatureClassSource(Features(GeometryType.Polyline, Array.Empty<Field>(), Road(0)));
            var options = new OperationOptions
            {
                InputSource = new FeatureClassSource(wells),
                CandidateSources = new[] { roads },
                Options = new() { Tolerance = 50, MeasurementType = LengthMeasurementType.Planar, ShowDatasetPath = true, DatasetPathFieldName = "NEAR_PATH" }
            };
            var processor = await Processor(options);

            processor.ProcessFeature(wells.Search().AsFeatures().Single(), null);

            Assert.Equal(roads.GetFullPath()[..8], wells.Search().AsFeatures().Single()["NEAR_PATH"]);
        }
    }
}
