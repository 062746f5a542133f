using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Tools.History;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Holds the geometry routines used for labelling and indexing. Angles are in radians.
    /// GetPolarAngle returns them in the range 0 up to but not including 2π.
    /// </summary>
    internal static class GeometryHelper
    {
        /// <summary>
        /// The value π/2, which GetPolarAngle returns for a direction pointing straight along
        /// positive y.
        /// </summary>
        public static double HalfPi = 1.5707963267948966;
        public static double TwoPi = 6.283185307179586;

        /// <summary>
        /// Pads only a side of the extent that is zero or negative, as with a point or a horizontal
        /// or vertical line, so the result has a usable area. A side that already has extent is
        /// left unchanged.
        /// </summary>
        public static Envelope PadEnvelope(Geometry geometry, double padding)
        {
            Envelope envelope = geometry.Extent;
            double dx = envelope.Width <= 0.0 ? padding : 0.0;
            double dy = envelope.Height <= 0.0 ? padding : 0.0;
            // The false argument makes dx and dy absolute distances rather than ratios of the
            // current size.
            return envelope.Expand(dx, dy, false);
        }

        /// <summary>
        /// Grows the shorter side of the envelope to the length of the longer one and keeps the
        /// centre in place. For example, a 10 by 4 envelope has its height expanded by 3, half the
        /// difference of 6, giving a 10 by 10 square.
        /// </summary>
        public static Envelope SquareEnvelope(Envelope envelope)
        {
            double size = Math.Max(envelope.Width, envelope.Height);
            if (envelope.Width < size)
            {
                return envelope.Expand((size - envelope.Width) / 2.0, 0.0, false);
            }
            if (envelope.Height < size)
            {
                return envelope.Expand(0.0, (size - envelope.Height) / 2.0, false);
            }
            // Width and height are already equal, so the input is returned unchanged.
            return envelope;
        }

        /// <summary>
        /// Turns the direction (x, y) into a counter-clockwise angle from the positive x axis.
        /// Math.Atan only covers −π/2 to π/2, so its result is moved into the right quadrant. For
        /// example, (1, −1) gives −π/4 + 2π = 7π/4, and (−1, 1) gives −π/4 + π = 3π/4.
        /// </summary>
        public static double GetPolarAngle(double x, double y)
        {
            // When x is 0 this divides by zero, but every such case is answered below without
            // using this value.
            double angle = Math.Atan(y / x);
            if (x > 0.0 && y >= 0.0)
            {
                return angle;
            }
            if (x > 0.0 && y < 0.0)
            {
                return angle + TwoPi;
            }
            if (x < 0.0)
            {
                return angle + Math.PI;
            }
            if (x == 0.0 && y > 0.0)
            {
                return HalfPi;
            }
            if (x == 0.0 && y < 0.0)
            {
                return TwoPi - HalfPi;
            }
            // Only reached when both x and y are 0, where no direction exists.
            return 0.0;
        }

        /// <summary>
        /// The index counts segments across all parts in order, so part boundaries do not reset it.
        /// Each call flattens the parts into a new array.
        /// </summary>
        public static double GetSegmentAngle(Multipart multipart, int index)
        {
            Segment segment = multipart.Parts.SelectMany(part => part).ToArray()[index];
            double dx = segment.EndPoint.X - segment.StartPoint.X;
            double dy = segment.EndPoint.Y - segment.StartPoint.Y;
            // A zero-length segment has no direction, so 0 is returned instead of an angle.
            if (Math.Sqrt(dx * dx + dy * dy) == 0.0)
            {
                return 0.0;
            }
            return GetPolarAngle(dx, dy);
        }

        /// <summary>
        /// Projects the label point of the geometry onto the polyline. It then returns the index of
        /// the segment where that projected position falls along the length, counted across all
        /// parts. For example, with segment lengths 3, 4 and 5 and a position 5 along, the running
        /// total reaches 3 and then 7, so index 1 is returned.
        /// </summary>
        public static int FindHalfLengthSegment(Geometry geometry, Polyline polyline)
        {
            double distanceFromCurve = 0.0;
            double distanceAlongCurve = 0.0;
            // NoExtension keeps the projected position within the polyline itself, and AsLength
            // measures it in map units rather than as a ratio.
            GeometryEngine.Instance.QueryPointAndDistance(polyline, SegmentExtensionType.NoExtension, GeometryEngine.Instance.LabelPoint(geometry), AsRatioOrLength.AsLength, out distanceAlongCurve, out distanceFromCurve, out LeftOrRightSide side);
            double length = 0.0;
            int index = 0;
            foreach (ReadOnlySegmentCollection part in polyline.Parts)
            {
                foreach (Segment segment in part)
                {
                    length += segment.Length;
                    if (length >= distanceAlongCurve)
                    {
                        return index;
                    }
                    index++;
                }
            }
            // Returned when the running total never reaches the projected distance, for instance
            // when the polyline has no segments.
            return -1;
        }
    }

    /// <summary>
    /// Builds a spatial index of feature extents for one feature class. It also works out a cell
    /// size from how densely the features cover their extent. CellSize is only meaningful after
    /// QueryFeatureGrid has run.
    /// </summary>
    internal sealed class FeatureDensityProvider
    {
        private readonly FeatureClass _featureClass;
        /// <summary>
        /// When this is set, each feature extent is projected into it, and the projected extents
        /// set the bounds of the index.
        /// </summary>
        private readonly SpatialReference _spatialReference;
        private double _cellSize;

        public FeatureDensityProvider(FeatureClass featureClass, SpatialReference spatialReference)
        {
            _featureClass = featureClass;
            _spatialReference = spatialReference;
        }

        /// <summary>
        /// Returns null when the class extent is empty. Otherwise each feature with a non-empty
        /// shape becomes one item keyed by its object id. Requesting only the object id and shape
        /// fields unless allFields is true keeps each row small.
        /// </summary>
        public SpatialIndex<SegmentItem> QueryFeatureGrid(FeatureSource source, bool allFields)
        {
            Envelope envelope = _featureClass.GetExtent();
            if (envelope.IsEmpty)
            {
                return null;
            }
            FeatureQuery query = new FeatureQuery();
            query.Source = source;
            query.Fields = allFields ? null : new[] { source.GetOidFieldName(), source.GetGeometryFieldName() };
            using RowCursor cursor = query.OpenCursor(null, out long numFeatures);
            List<SegmentItem> list = new List<SegmentItem>();
            Envelope extent = EnvelopeBuilderEx.CreateEnvelope((SpatialReference)null);
            // The loop ends at the first cursor row that is not a Feature, as well as at the end
            // of the cursor.
            while (cursor.MoveNext() && cursor.Current is Feature feature)
            {
                using Feature currentFeature = feature;
                Geometry geometry = feature.GetShape();
                if (geometry.IsEmpty)
                {
                    continue;
                }
                Envelope featureExtent = geometry.Extent;
                if (_spatialReference is not null)
                {
                    featureExtent = GeometryExtensions.ProjectTo<Envelope>(featureExtent, _spatialReference);
                    // The projected extents are combined here because the class extent is in the
                    // source spatial reference and cannot bound projected items.
                    extent = extent.Union(featureExtent);
                }
                if (featureExtent.IsEmpty)
                {
                    continue;
                }
                SegmentItem item = new SegmentItem
                {
                    Geometry = new Envelope2(featureExtent.XMin, featureExtent.YMin, featureExtent.XMax, featureExtent.YMax),
                    Index = (int)feature.GetObjectID()
                };
                list.Add(item);
            }
            if (_spatialReference != null)
            {
                envelope = extent;
            }
            // Four times the larger of the average width or height per feature. For example, a
            // 1000 by 500 extent with 100 features gives 4 × max(5, 10) = 40.
            _cellSize = 4.0 * Math.Max(envelope.Height / numFeatures, envelope.Width / numFeatures);
            if (_cellSize == 0.0)
            {
                // A zero result comes from an extent with no width or height, such as a single
                // point, and is replaced by a fixed fallback size.
                _cellSize = 0.04;
            }
            // The tolerance comes from the class's own spatial reference even when the items were
            // projected into another one.
            SpatialIndex<SegmentItem> index = new SpatialIndex<SegmentItem>(new Envelope2(envelope.XMin, envelope.YMin, envelope.XMax, envelope.YMax), _featureClass.GetDefinition().GetSpatialReference().XYTolerance);
            foreach (SegmentItem item in list)
            {
                index.Add(item);
            }
            return index;
        }

        public double CellSize => _cellSize;
    }

    /// <summary>
    /// Static entry points that look up the shared messenger registered in Services.Current and
    /// pass calls to it. Publishing an ExecutionResultEventArgs2 reaches the callbacks registered
    /// through it.
    /// </summary>
    internal sealed class ExecutionResultMessenger : ActionRegistry<ExecutionResultEventArgs2>
    {
        /// <summary>
        /// When once is true, the subscription is taken as lasting for a single delivery. The
        /// returned token is what Unsubscribe2 accepts.
        /// </summary>
        public static ActionTokenBase Register(Action<ExecutionResultEventArgs2> action, bool once = false)
            => Services.Current.Get<ExecutionResultMessenger>().Subscribe(action, once);

        public static void Subscribe(Action<ExecutionResultEventArgs2> action)
        {
            // Calls UnsubscribeCallback on the shared messenger with the given action.
            Services.Current.Get<ExecutionResultMessenger>().UnsubscribeCallback(action);
        }

        public static void Unsubscribe2(ActionTokenBase token)
        {
            Services.Current.Get<ExecutionResultMessenger>().Unsubscribe(token);
        }

        public static void Publish(ExecutionResultEventArgs2 eventArgs)
        {
            Services.Current.Get<ExecutionResultMessenger>().Raise(eventArgs);
        }

        public ExecutionResultMessenger() { }
    }

    /// <summary>
    /// Carries one ExecutionResult to subscribers. The result can only be set in the constructor.
    /// </summary>
    internal sealed class ExecutionResultEventArgs2 : EventArgs
    {
        public ExecutionResultEventArgs2(ExecutionResult result) => Result = result;
        public ExecutionResult Result { get; private set; }
    }

    /// <summary>
    /// Sends each row, and each reset, to every accumulator in list order. A group is processed by
    /// calling Reset, then Accumulate once per row, then reading each accumulator's Value.
    /// </summary>
    internal sealed class AccumulatorSet
    {
        private readonly IList<FieldAccumulator> _accumulators;
        public IList<FieldAccumulator> Accumulators => _accumulators;

        public AccumulatorSet(IList<FieldAccumulator> accumulators) => _accumulators = accumulators;

        public void Reset()
        {
            foreach (var accumulator in Accumulators)
            {
                accumulator.Reset();
            }
        }

        public void Accumulate(Row row)
        {
            foreach (var accumulator in Accumulators)
            {
                accumulator.Accumulate(row);
            }
        }
    }

    /// <summary>
    /// Base for per-field summaries. SourceIndex selects the row field to read, and TargetIndex is
    /// held for callers placing the result. Value is null after a reset unless a subclass sets
    /// otherwise.
    /// </summary>
    internal abstract class FieldAccumulator
    {
        private readonly int _sourceIndex;
        private readonly int _targetIndex;

        public abstract void Accumulate(Row row);
        public int SourceIndex => _sourceIndex;
        public int TargetIndex => _targetIndex;
        /// <summary>The object id of the source row whose field value the accumulator takes (related rows).</summary>
        public int SourceId { get; set; }
        public object Value { get; protected set; }

        protected FieldAccumulator(int sourceIndex, int targetIndex)
        {
            _sourceIndex = sourceIndex;
            _targetIndex = targetIndex;
        }

        public virtual void Reset() => Value = null;
    }

    internal abstract class GeometryAccumulator : FieldAccumulator
    {
        /// <summary>
        /// Geometry-based subclasses receive shapes through this method in addition to rows.
        /// </summary>
        public abstract void AccumulateGeometry(Geometry geometry);

        protected GeometryAccumulator(int sourceIndex, int targetIndex) : base(sourceIndex, targetIndex) { }
    }

    /// <summary>
    /// Ignores every row, so its Value stays null.
    /// </summary>
    internal sealed class NullAccumulator : FieldAccumulator
    {
        public NullAccumulator(int sourceIndex, int targetIndex) : base(sourceIndex, targetIndex) { }
        public override void Accumulate(Row row) { }
    }

    /// <summary>
    /// Adds the non-null values. Value stays null until the first non-null value arrives, so a
    /// group of only nulls yields null rather than 0. For example, 2, null, 3 gives 5.
    /// </summary>
    internal sealed class SumAccumulator : FieldAccumulator
    {
        private double _sum;
        public SumAccumulator(int sourceIndex, int targetIndex) : base(sourceIndex, targetIndex) { }

        public override void Accumulate(Row row)
        {
            var value = row[SourceIndex];
            if (value is not (null or DBNull))
            {
                Value = _sum += Convert.ToDouble(value);
            }
        }

        public override void Reset()
        {
            base.Reset();
            _sum = 0.0;
        }
    }

    /// <summary>
    /// Counts rows. Without a predicate it counts every row, null values included. With a predicate
    /// it counts only rows whose source value passes. Value starts at 0 rather than null.
    /// </summary>
    internal sealed class CountAccumulator : FieldAccumulator
    {
        private int _count;
        private readonly Predicate<object> _predicate;

        public CountAccumulator(int sourceIndex, int targetIndex, Predicate<object> predicate = null) : base(sourceIndex, targetIndex)
        {
            _predicate = predicate;
            Value = 0;
        }

        public override void Accumulate(Row row)
        {
            if (_predicate != null)
            {
                var value = row[SourceIndex];
                if (!_predicate(value))
                {
                    return;
                }
            }
            _count++;
            Value = _count;
        }

        public override void Reset()
        {
            // Does not call base.Reset, so Value becomes 0 and not null.
            this.Value = _count = 0;
        }
    }

    /// <summary>
    /// Keeps a running mean without storing the sum, and skips null values. Values 2 then 4 give
    /// (0·0 + 2)/1 = 2, then (2·1 + 4)/2 = 3.
    /// </summary>
    internal sealed class AverageAccumulator : FieldAccumulator
    {
        private int _count;
        private double _value;

        public AverageAccumulator(int sourceIndex, int targetIndex) : base(sourceIndex, targetIndex) { }

        public override void Accumulate(Row row)
        {
            var value = row[SourceIndex];
            if (value is null or DBNull)
            {
                return;
            }
            Value = _value = (_value * _count + Convert.ToDouble(value)) / (_count + 1);
            _count++;
        }

        public override void Reset()
        {
            base.Reset();
            _count = 0;
            _value = 0;
        }
    }

    /// <summary>
    /// Keeps the best value seen according to IsBetterValue in subclasses. The field type is taken
    /// from the row that set the current value, so the comparison matches that field.
    /// </summary>
    internal abstract class ComparisonAccumulator : FieldAccumulator
    {
        protected object _bestValue;

        protected FieldType _fieldType;

        protected abstract bool IsBetterValue(object candidate);
        public ComparisonAccumulator(int sourceIndex, int targetIndex) : base(sourceIndex, targetIndex) { }

        public override void Accumulate(Row row)
        {
            var value = row[SourceIndex];
            // While Value is still null, each row replaces it, even with another null. Leading
            // nulls are therefore passed over until the first real value arrives.
            if (Value is null or DBNull)
            {
                Value = _bestValue = value;
                _fieldType = row.GetFields()[SourceIndex].FieldType;
                return;
            }

            if (IsBetterValue(value))
            {
                Value = _bestValue = value;
            }
        }

        public override void Reset()
        {
            base.Reset();
            _bestValue = null;
        }
    }

    internal sealed class MinimumAccumulator : ComparisonAccumulator
    {
        public MinimumAccumulator(int sourceIndex, int targetIndex) : base(sourceIndex, targetIndex) { }

        /// <summary>
        /// A null candidate never wins. Strings use string.Compare, dates go through
        /// Convert.ToDateTime, and date-only, time-only and offset timestamps are unboxed and
        /// compared directly. All other types are compared as doubles.
        /// </summary>
        protected override bool IsBetterValue(object candidate)
        {
            if (candidate is null or DBNull)
            {
                return false;
            }

            var type = _fieldType;
            if (type == FieldType.String)
            {
                return string.Compare(Convert.ToString(candidate), Convert.ToString(_bestValue)) < 0;
            }
            if (type == FieldType.Date)
            {
                return Convert.ToDateTime(candidate) < Convert.ToDateTime(_bestValue);
            }
            switch (type)
            {
                case FieldType.DateOnly:
                    return (DateOnly)candidate < (DateOnly)_bestValue;
                case FieldType.TimeOnly:
                    return (TimeOnly)candidate < (TimeOnly)_bestValue;
                case FieldType.TimestampOffset:
                    return (DateTimeOffset)candidate < (DateTimeOffset)_bestValue;
            }

            return Convert.ToDouble(candidate) < Convert.ToDouble(_bestValue);
        }
    }

    internal sealed class MaximumAccumulator : ComparisonAccumulator
    {
        public MaximumAccumulator(int sourceIndex, int targetIndex) : base(sourceIndex, targetIndex) { }

        /// <summary>
        /// Mirrors MinimumAccumulator with the comparisons reversed, so larger values replace the
        /// current one.
        /// </summary>
        protected override bool IsBetterValue(object candidate)
        {
            if (candidate is null or DBNull)
            {
                return false;
            }

            var type = _fieldType;
            if (type == FieldType.String)
            {
                return string.Compare(Convert.ToString(candidate), Convert.ToString(_bestValue)) > 0;
            }
            if (type == FieldType.Date)
            {
                return Convert.ToDateTime(candidate) > Convert.ToDateTime(_bestValue);
            }
            switch (type)
            {
                case FieldType.DateOnly:
                    return (DateOnly)candidate > (DateOnly)_bestValue;
                case FieldType.TimeOnly:
                    return (TimeOnly)candidate > (TimeOnly)_bestValue;
                case FieldType.TimestampOffset:
                    return (DateTimeOffset)candidate > (DateTimeOffset)_bestValue;
            }

            return Convert.ToDouble(candidate) > Convert.ToDouble(_bestValue);
        }
    }

    /// <summary>
    /// Keeps the value of the first row after a reset, even if that value is null. The flag is
    /// needed because Value alone cannot tell a stored null from no row at all.
    /// </summary>
    internal sealed class FirstValueAccumulator : FieldAccumulator
    {
        private bool _hasValue;
        public FirstValueAccumulator(int sourceIndex, int targetIndex) : base(sourceIndex, targetIndex) { }

        public override void Accumulate(Row row)
        {
            if (_hasValue)
            {
                return;
            }

            Value = row[SourceIndex];
            _hasValue = true;
        }

        public override void Reset()
        {
            base.Reset();
            _hasValue = false;
        }
    }

    /// <summary>
    /// Overwrites Value with each row, nulls included, so it ends with the last row's value.
    /// </summary>
    internal sealed class LastValueAccumulator : FieldAccumulator
    {
        public LastValueAccumulator(int sourceIndex, int targetIndex) : base(sourceIndex, targetIndex) { }

        public override void Accumulate(Row row)
        {
            Value = row[SourceIndex];
        }
    }
}
