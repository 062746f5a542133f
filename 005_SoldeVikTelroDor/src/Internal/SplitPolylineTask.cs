/*
 * Splits polyline features inside one edit operation. ProcessAsync first brings the tolerance or
 * the distance into the linear unit of the relevant spatial reference. It then copies the settings
 * onto a SplitPolylineCursor and hands that cursor to an EditOperationWorker. The edit operation's
 * callback runs the worker, which invalidates the target class, runs the cursor with the cancel
 * tracker and invalidates it again. The task awaits the operation before returning.
 */
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SplitPolylineTask : FeatureImporter<SplitPolylineParameters>
    {
        public SplitPolylineTask(SplitPolylineParameters parameters)
            : base(GeometryType.Polyline, parameters)
        {
        }

        protected override async Task ProcessAsync(ICancelTracker c)
        {
            var worker = new EditOperationWorker();
            worker.CancelTracker = c;

            var fc = Source.FeatureSource;
            var targetLayer = Source.Source2;
            double tolerance = Source.Tolerance;
            double distance = Source.Distance;

            if (Source.SplitMethod == SplitPolylineMethod.INTO_SPECIFIED_SEGMENTS)
            {
                // A null unit leaves the tolerance as given. Conversion happens only when the
                // source's spatial reference is known and its unit has the same type as the
                // tolerance unit, for example a tolerance in feet against a metre-based reference;
                // a unit of another type leaves the value unchanged.
                if (Source.ToleranceUnit != null)
                {
                    var shapeSR = fc.GetSpatialReference();
                    if (!shapeSR.IsUnknown)
                    {
                        var linearUnit = shapeSR.Unit;
                        if (linearUnit?.UnitType == Source.ToleranceUnit.UnitType)
                        {
                            tolerance = GeometryHelpers.ConvertDistance(tolerance, Source.ToleranceUnit, linearUnit);
                        }
                    }
                }
            }
            else if (Source.SplitMethod == SplitPolylineMethod.BY_ANOTHER_LAYER && targetLayer != null && Source.DistanceUnit != null)
            {
                // Here the distance is converted against the other layer's spatial reference, not
                // the polyline source's, under the same known-reference and matching-type checks.
                var shapeSR = targetLayer.GetSpatialReference();
                if (!shapeSR.IsUnknown)
                {
                    var linearUnit = shapeSR.Unit;
                    if (linearUnit?.UnitType == Source.DistanceUnit.UnitType)
                    {
                        distance = GeometryHelpers.ConvertDistance(distance, Source.DistanceUnit, linearUnit);
                    }
                }
            }

            var cursor = new SplitPolylineCursor(fc, Source.UseSelection, null);
            cursor.FeatureClass = FeatureClass;
            cursor.ObjectIds = ObjectIds;
            // The cursor receives the converted values: the tolerance becomes the segment length,
            // the distance becomes Ratio and IncludeRemainder becomes IncludeEndpoints.
            cursor.SegmentLength = tolerance;
            cursor.SplitMethod = Source.SplitMethod;
            cursor.SegCount = Source.SegCount;
            cursor.SourceLayer = targetLayer;
            cursor.IncludeEndpoints = Source.IncludeRemainder;
            cursor.Ratio = distance;
            worker.Feature = cursor;

            worker.TargetClass = FeatureClass;
            var op = CreateEditOperation("Split Polylines Into Other");
            op.Callback(worker.ApplyEdit, worker.TargetClass);

            await op.ExecuteAsync().EnsureSucceeded(true);
        }

        internal sealed class EditOperationWorker
        {
            public FeatureClass TargetClass;
            public SplitPolylineCursor Feature;
            public ICancelTracker CancelTracker;

            internal void ApplyEdit(EditOperation.IEditContext context)
            {
                // The target class is invalidated both before and after the cursor runs, so the
                // invalidation brackets all of the cursor's work.
                context.Invalidate(TargetClass);
                Feature.Execute(CancelTracker, null);
                context.Invalidate(TargetClass);
            }
        }
    }
}
