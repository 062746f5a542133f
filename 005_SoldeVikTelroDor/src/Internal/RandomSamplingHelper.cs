/*
 * Carries the settings of a random sampling points run and starts it, and reads features from a
 * source to count them or to share a number of points among them. RandomSamplingJob picks a
 * sampling tool by whether a feature class is set. It reports progress and cancellation through an
 * optional tracker around its single awaited call. PointSampler queries one feature source,
 * honouring its selection when asked, and caches its feature count. Its GetWeightedCounts draws
 * random values and tallies how many land on each polygon or polyline, in proportion to its area
 * or length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.RandomSamplingPoints;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Parameters for the Random Sampling Points process
    /// </summary>
    internal sealed class RandomSamplingSettings : SourceDataset
    {
        public Envelope Extent { get; set; }
        /// <summary>
        /// When set, RunAsync samples inside these features; when null, it uses the extent tool
        /// instead.
        /// </summary>
        public FeatureSource FeatureClass { get; set; }
        public bool ClipToBoundary { get; set; }
        public IReadOnlyList<FeatureSource> Layers { get; set; }
        public bool AvoidOverlap { get; set; }
        public RandomizationType Randomization { get; set; }
        public double MinDistance { get; set; }
        public double Spacing { get; set; }
        public string OutputName { get; set; }
        public PointNumberUnits NumberUnits { get; set; }
        public double PointCount { get; set; }
        public string OutputPath { get; set; }
        public Units DistanceUnits { get; set; }
        // Whether only the selected reference features are sampled.
        public bool UseSelectedReferenceFeatures { get; set; }
        // Whether only the selected features of the excluding layers keep points out.
        public bool UseSelectedExcludedFeatures { get; set; }
        // How far the quasi-random points stray from their cells' centres (0 to 100).
        public double RandomizationLevel { get; set; }
        // The field of the reference features that holds each feature's number of points, or null.
        public string PointsNumberField { get; set; }
        // The field of the reference features that holds each feature's minimum distance, or null.
        public string MinDistanceField { get; set; }
        // The output feature class's geometry type, spatial reference and z, as its parameter gives them.
        public SoldeVik.TelroDor.Objects.Geometry.GeometryType OutputGeometryType { get; set; }
        public SpatialReference OutputSpatialReference { get; set; }
        public bool OutputHasZ { get; set; }
        // The output feature class's name and the workspace (with its feature dataset) it is created in, read from its path.
        public string OutputFeatureClassName => System.IO.Path.GetFileName(OutputPath);
        public string OutputWorkspace => System.IO.Path.GetDirectoryName(OutputPath);
    }

    /// <summary>
    /// Implements the logic for the Random Sampling Points process
    /// </summary>
    internal sealed class RandomSamplingJob
    {
        private readonly RandomSamplingSettings _settings;
        public RandomSamplingJob(RandomSamplingSettings settings)
        {
            _settings = settings;
        }

        public async Task RunAsync(ICancelTracker tracker = null)
        {
            // Progress runs from 0 to 100 in steps of 1, and every tracker call is skipped when no
            // tracker is passed.
            tracker?.InitCancelTracker(0, 100, 1);
            RandomSamplingToolBase tool = _settings.FeatureClass != null
                ? new RandomSamplingInFeaturesTool(_settings)
                : new RandomSamplingInExtentTool(_settings);
            tracker?.SetMessage(Properties.Resources.RandomSamplingPoints_Running);

            tracker?.SetPosition(5);
            await tool.RunSamplingAsync(tracker);

            // A cancellation requested during sampling surfaces here as an exception, so the
            // position never reaches 100 in that case.
            CheckCancellation(tracker);
            tracker?.SetPosition(100);
        }

        internal static void CheckCancellation(ICancelTracker tracker)
        {
            tracker?.ThrowIfCancellationRequested();
        }
    }

    internal sealed class PointSampler
    {
        private readonly FeatureSource _source;
        private readonly bool _useSelection;
        /// <summary>
        /// -1 marks the count as not read yet; Count fills it on first use and reuses it
        /// afterwards, so later changes to the source or selection are not seen.
        /// </summary>
        private long _count = -1L;

        public PointSampler(FeatureSource source, bool useSelection)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            _source = source;
            _useSelection = useSelection;
        }

        public long Count
        {
            get
            {
                long value = _count;
                if (value < 0L)
                {
                    _count = CountFeatures(null);
                }

                return _count;
            }
        }

        /// <summary>
        /// Opens a cursor only for the count it returns through its out parameter, and the finally
        /// block disposes that cursor once the count is taken.
        /// </summary>
        public long CountFeatures(QueryFilter filter)
        {
            FeatureQuery query = new FeatureQuery();
            query.Source = _source;
            query.UseSelection = _useSelection;
            query.Filter = filter;
            long count = default(long);
            RowCursor cursor = query.OpenCursor(null, out count);
            try
            {
                return count;
            }
            finally
            {
                if (cursor != null)
                {
                    cursor.Dispose();
                }
            }
        }

        /// <summary>
        /// Unlike CountFeatures, the cursor is handed to the caller, who must dispose it.
        /// </summary>
        public RowCursor Search(QueryFilter filter)
        {
            FeatureQuery query = new FeatureQuery();
            query.Source = _source;
            query.UseSelection = _useSelection;
            query.Filter = filter;
            long count = default(long);
            return query.OpenCursor(null, out count);
        }

        /// <summary>
        /// Returns null when the cursor is null or no non-empty polygon or polyline is found;
        /// points and other shapes are left out because their measure stays -1.
        /// </summary>
        public IReadOnlyDictionary<long, int> GetWeightedCounts(QueryFilter filter, int count)
        {
            if (_source == null)
            {
                return null;
            }

            // Pairs of object ID and area or length, plus the largest measure seen.
            List<Tuple<long, double>> list = new List<Tuple<long, double>>();
            double maxMeasure = 0.0;
            using (RowCursor rowCursor = Search(filter))
            {
                if (rowCursor == null)
                {
                    return null;
                }

                while (rowCursor.MoveNext())
                {
                    using Feature feature = (Feature)rowCursor.Current;
                    Geometry shape = feature.GetShape();
                    if (!shape.IsEmpty)
                    {
                        double measure = -1.0;
                        if (shape is Polygon polygon)
                        {
                            measure = polygon.Area;
                        }
                        else if (shape is Polyline polyline)
                        {
                            measure = polyline.Length;
                        }

                        if (!(measure < 0.0))
                        {
                            list.Add(Tuple.Create(feature.GetObjectID(), measure));
                            maxMeasure = Math.Max(maxMeasure, measure);
                        }
                    }
                }
            }

            if (!list.Any())
            {
                return null;
            }

            // Each feature's weight is the largest measure divided by its own, rounded, so smaller
            // features get larger weights; the list is ordered by weight, descending.
            IOrderedEnumerable<Tuple<long, int>> enumerable = from item in list
                select Tuple.Create(item.Item1, (int)Math.Round(maxMeasure / item.Item2)) into weight
                orderby weight.Item2 descending
                select weight;
            int maxWeight = enumerable.Max((Tuple<long, int> weight) => weight.Item2);
            long total = 0L;
            // Each feature gets the half-open range [start, end) of width maxWeight / weight, so
            // larger features get wider ranges. Example: measures 25 and 100 give weights 4 and 1
            // and maxWeight 4, so the ranges are [0,1) for the 25 feature and [1,5) for the 100
            // feature, with total 5.
            List<Tuple<long, long, long>> ranges = enumerable.Select((Tuple<long, int> weight) => Tuple.Create(total, total += (long)(maxWeight / weight.Item2), weight.Item1)).ToList();
            // Seeded from the tick count, so calls made at different times draw different
            // sequences.
            Random random = new Random(Environment.TickCount);

            // Draws count values in [0, total), finds the range each falls in and counts the draws
            // per object ID; features that got no draw are absent. In the example above, about
            // four in five draws go to the 100 feature.
            return (from range in Enumerable.Range(0, count)
                    .Select(_ => NextLong(0L, total, random))
                    .Select(value => ranges.FirstOrDefault((Tuple<long, long, long> candidate) => candidate.Item1 <= value && value < candidate.Item2))
                    .Where(range => range != null)
                group range by range.Item3).ToDictionary(group => group.Key, group => group.Count());
        }

        /// <summary>
        /// Builds a 64-bit value from eight random bytes and maps it into [min, max) by taking its
        /// remainder by max - min, making that non-negative and adding min.
        /// </summary>
        private static long NextLong(long min, long max, Random random)
        {
            byte[] buffer = new byte[8];
            random.NextBytes(buffer);
            return Math.Abs(BitConverter.ToInt64(buffer, 0) % (max - min)) + min;
        }
    }
}
