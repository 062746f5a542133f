using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Extract raster zonal statistics: what its writers (RasterSelectionTask into the zones, ZoneRasterSource into a new table) do for each
    // zone polygon: the statistics of the raster's cells inside it, written through the statistic's field value (-999 for a zone with no cell).
    // (The writers themselves stop on their progress text, a format that is an absent resource.)
    public class ZonalStatisticsTests
    {
        private static readonly SpatialReference Sr = SpatialReferenceBuilder.CreateSpatialReference(3857);

        // 4 x 4 cells of size 1 from (0, 0): a cell's value is its column + 1.
        private static Raster Columns()
        {
            var raster = new Raster(4, 4, 1);
            raster.SetSpatialReference(Sr);
            var block = raster.CreatePixelBlock(4, 4);
            var values = (object[,])block.GetPixelData(0, false);
            for (int c = 0; c < 4; c++)
                for (int r = 0; r < 4; r++)
                    values[c, r] = (float)(c + 1);
            raster.Write(0, 0, block);
            return raster;
        }

        [Fact]
        public void Statistics_of_the_cells_inside_a_zone_and_the_no_data_value_of_an_empty_zone()
        {
            var raster = Columns();
            var zones = new ZonePixelProcessor(raster);
            Polygon Zone(double x0, double x1, double y0 = 1, double y1 = 3) => (Polygon)GeometryEngine.Instance.SimplifyAsFeature(
                PolygonBuilderEx.CreatePolygon(EnvelopeBuilderEx.CreateEnvelope(x0, y0, x1, y1, Sr), Sr), true);
            var mean = new FieldValue<string>(s => s.Mean, "MEAN_V", FieldType.Double);

            IStatistics left = zones.ComputeZoneStatistics(Zone(0, 2));
            Assert.Equal(4, left.Count);
            Assert.Equal(1.5, (double)mean.GetValue(left), 6);
            Assert.Equal(1, left.Max - left.Min, 6);

            Assert.Equal(-999.0, mean.GetValue(zones.ComputeZoneStatistics(Zone(10, 12))));
            // A zone reaching the raster's bottom edge: its end cell is the row past the last, whose spans the read asked for (it threw).
            Assert.Equal(2, zones.ComputeZoneStatistics(Zone(0, 2, -1, 1)).Count);
        }

        // Into the zones (RasterSelectionTask): each zone feature gets its statistics, stored.
        [Fact]
        public void Zonal_statistics_into_the_zones_stores_each_zone_s_statistic()
        {
            var zones = new FeatureClass(null, new FeatureClassDefinition("zones", new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry), new Field("MEAN_V", FieldType.Double) }, GeometryType.Polygon, Sr));
            var buffer = zones.CreateRowBuffer();
            buffer["SHAPE"] = PolygonBuilderEx.CreatePolygon(EnvelopeBuilderEx.CreateEnvelope(0, 1, 2, 3, Sr), Sr);
            zones.CreateRow(buffer);
            var feature = Assert.Single(zones.Search().AsFeatures().ToList());

            ConversionAndPointToolTests.Process(new RasterSelectionTask(new FeatureClassSource(zones), false)
            { SourceRaster = Columns(), FieldNames = new[] { new FieldValue<string>(s => s.Mean, "MEAN_V", FieldType.Double) } }, feature);

            Assert.Equal(1.5, (double)feature.GetOriginalValue(feature.FindField("MEAN_V")), 6);
        }

        // Into a new table (ZoneRasterSource): with the zone input's selection used, only the selected zones are read (its rows are then
        // written per zone; the run itself stops on its progress text).
        [Fact]
        public void Zonal_statistics_into_a_new_table_reads_only_the_selected_zones()
        {
            var zones = new FeatureClass(null, new FeatureClassDefinition("zones", new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry) }, GeometryType.Polygon, Sr));
            foreach (double x in new[] { 0.0, 2.0 })
            {
                var buffer = zones.CreateRowBuffer();
                buffer["SHAPE"] = PolygonBuilderEx.CreatePolygon(EnvelopeBuilderEx.CreateEnvelope(x, 0, x + 1, 1, Sr), Sr);
                zones.CreateRow(buffer);
            }
            var layer = new ArcGIS.Desktop.Mapping.FeatureLayer(zones);
            var selection = layer.GetSelection();
            selection.Add(new long[] { 2 });
            layer.SetSelection(selection);

            var args = new object[] { new GridToolTests.Tracker(), 0L };
            using var cursor = (RowCursor)typeof(ZoneRasterSource).GetMethod("OpenCursor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(new ZoneRasterSource(new FeatureLayerSource(layer), true), args);

            Assert.Equal(new long[] { 2 }, cursor.AsFeatures().Select(f => f.GetObjectID()).ToArray());
        }

        // Extract raster values (SamplingTool): inside its edit operation, named by a hidden string, its sampler writes each band's cell
        // value under a point into the band's field, found once the host's geoprocessing added it.
        [Fact]
        public void Extract_raster_values_writes_the_cell_value_under_each_point_into_the_band_field()
        {
            var points = new FeatureClass(null, new FeatureClassDefinition("wells", new[] { new Field("OBJECTID", FieldType.OID), new Field("SHAPE", FieldType.Geometry), new Field("B1", FieldType.Double) }, GeometryType.Point, Sr));
            var buffer = points.CreateRowBuffer();
            buffer["SHAPE"] = MapPointBuilderEx.CreateMapPoint(2.5, 1.5, Sr);
            points.CreateRow(buffer);
            var bands = new RasterBandSet(Columns());
            bands.AddBand(0, "B1");
            bands.Bands[0].Position = points.GetDefinition().FindField("B1");
            var feature = Assert.Single(points.Search().AsFeatures().ToList());

            var sampler = new PointSamplingOperation(new FeatureClassSource(points), false, new[] { bands });
            ConversionAndPointToolTests.Process(sampler, feature);

            Assert.Equal(3f, feature.GetOriginalValue(feature.FindField("B1"))); // stored
        }
    }
}
