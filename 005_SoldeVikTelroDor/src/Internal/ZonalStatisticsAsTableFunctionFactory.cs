/*
 * Computes per-zone pixel statistics from a raster: ZonePixelProcessor reads the raster pixels
 * under one polygon's bounding box, keeps those inside the polygon's per-row column spans, and
 * feeds their values into a RunningStatistics accumulator. The spatial reference, extent and
 * row-coverage helper are cached once per raster so that many polygons can be processed against
 * the same raster. ZoneStatisticsParameters carries the raster, the zone field and the requested
 * statistic-to-field mapping.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ZoneStatisticsParameters : ImportOptions
    {
        public Raster InputRaster { get; set; }
        public int ZoneFieldIndex { get; set; }
        public string ZoneIdFieldName { get; set; }
        public IReadOnlyDictionary<StatisticsParameter, FieldDefinition> ParameterValues { get; set; }
        public int BandIndex { get; set; }
    }
    
    internal sealed class ZonePixelProcessor
    {
        private readonly Raster zones;
        private readonly SpatialReference sr;
        private readonly Envelope ext;
        private readonly RasterRowCoverage coverage;

        /// <summary>
        /// Caches the raster's spatial reference, extent and row-coverage helper so each polygon
        /// call reuses them.
        /// </summary>
        public ZonePixelProcessor(Raster z)
        {
            zones = z;
            sr = z.GetSpatialReference();
            ext = z.GetExtent();
            coverage = new RasterRowCoverage(zones);
        }

        public IStatistics ComputeZoneStatistics(Polygon polygon)
        {
            const int plane = 0;
            var statistics = new RunningStatistics();

            // Projects the polygon only when its spatial reference differs, so that pixel
            // coordinates below come from the raster's own space.
            if (!SpatialReference.AreEqual(polygon.SpatialReference, sr, false))
                polygon = (Polygon)GeometryEngine.Instance.Project(polygon, sr);

            var envelope = polygon.Extent;
            // An empty accumulator (Count 0) is returned when the polygon envelope and the raster
            // extent are reported disjoint.
            if (InstanceHolder28711.AreDisjoint(envelope, ext))
                return statistics;
            
            // Clips the envelope to the raster extent and takes the upper-left corner, for example
            // envelope XMin 5 and raster XMin 0 gives 5.
            var (startCol,startRow) = zones.MapToPixel(Math.Max(envelope.XMin, ext.XMin), Math.Min(envelope.YMax, ext.YMax));
            var (endCol,endRow) = zones.MapToPixel(Math.Min(envelope.XMax, ext.XMax), Math.Max(envelope.YMin, ext.YMin));

            if (startRow < 0 || startCol < 0)
                return statistics;

            // Column and row bounds are inclusive, so startCol 3 and endCol 7 give a width of 5.
            int width = endCol - startCol + 1;
            int height = endRow - startRow + 1;

            var block = zones.CreatePixelBlock(width, height);
            zones.Read(startCol, startRow, block);
            var data = block.GetPixelData(plane, false);

            // Spans are indexed by absolute raster row and hold absolute (first, last) column
            // pairs, which the loop converts to block-relative columns.
            IReadOnlyList<Tuple<int, int>>[] rowSpans = coverage.BuildRowSpans(polygon, null).Spans;
            if (rowSpans == null)
                return statistics;

            for (int r = 0; r < height && startRow + r < rowSpans.Length; r++)
            {
                var spans = rowSpans[startRow + r];
                if (spans == null)
                    continue;

                foreach (var (first, last) in spans)
                {
                    // Clips each span to the block, for example first 2, last 10, startCol 3 and
                    // width 5 give from 0 and to 4.
                    int from = Math.Max(first - startCol, 0);
                    int to = Math.Min(last - startCol, width - 1);

                    for (int c = from; c <= to; c++)
                    {
                        // Only pixels whose mask value converts to true are added.
                        if (Convert.ToBoolean(block.GetNoDataMaskValue(plane, c, r)))
                            statistics.AddValue(Convert.ToDouble(data.GetValue(c, r)));
                    }
                }
            }

            return statistics;
        }
    }
    
    /// <summary>
    /// Accumulates count, sum, extremes and sum of squares in one pass, so no values are stored.
    /// </summary>
    internal sealed class RunningStatistics : IStatistics
    {
        public int Count { get; private set; }
        
        public double Sum { get; private set; }
        
        /// <summary>
        /// Sentinels let the first AddValue replace Min and Max; with Count 0 they stay as
        /// sentinels.
        /// </summary>
        public double Min { get; private set; } = double.MaxValue;
        
        public double Max { get; private set; } = double.MinValue;

        public double Range => Count == 0 ? 0 : Max - Min;
        
        public double Mean => Count == 0 ? 0 : Sum / Count;
        
        private double sqSum;

        private double SquareMean => Count == 0 ? 0 : sqSum / Count;
        
        public double StandardDeviation => Math.Sqrt(Variance);

        public double Variance
        {
            get
            {
                double mean = Mean;
                // Population variance as E[x²] − mean², clamped at zero against small negative
                // rounding results; values 1 and 3 give mean 2, SquareMean 5, variance 1.
                return Math.Max(SquareMean - mean * mean, 0.0);
            }
        }
        
        public void AddValue(double value)
        {
            Count++;
            Sum += value;
            Min = Math.Min(Min, value);
            Max = Math.Max(Max, value);
            sqSum += value * value;
        }
    }
}
