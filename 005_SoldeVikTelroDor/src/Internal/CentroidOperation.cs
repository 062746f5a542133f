/*
 * Produces point output by running a PolygonCentroidCursor over the source features inside an edit
 * operation on the output feature class. ValidateAsync copies the optional weight field's
 * definition into the output and records its source index in ObjectIds. ProcessAsync hands the
 * cursor the source, the selection flag, the grouping options, the weight field name and the point
 * location, then executes it.
 */
using ArcGIS.Core.Geometry;
using System.Threading.Tasks;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal {
    internal sealed class CentroidOperation : SpatialOperationBase<CentroidOptions> {

        public CentroidOperation(CentroidOptions options) : base(GeometryType.Point, options) {
        }

        /// <summary>
        /// This is true only when the source carries a coordinate system; with Crs null it is
        /// false.
        /// </summary>
        public override bool RequiresSpatialReference => Source.Crs != null;

        protected override async Task ValidateAsync(ICancelTracker cancelTracker) {
            await base.ValidateAsync(cancelTracker);

            var fieldName = Source.WeightFieldName;

            // Without a weight field name there is nothing to copy into the output.
            if (string.IsNullOrEmpty(fieldName)) return;

            var source = Source.FeatureSource;
            var fieldIndex = source.FindField(fieldName);

            // A name the source does not contain is skipped silently rather than reported.
            if (fieldIndex < 0) return;

            var descriptor = FieldDescriptor.Create(source.GetField(fieldIndex));

            // The source index is recorded only when AddField reports success, so a field that was
            // not added is not recorded here.
            if (await AddField(OutputName, FeatureClass, descriptor)) {
                ObjectIds.Add(fieldIndex);
            }
        }

        protected override async Task ProcessAsync(ICancelTracker cancelTracker) {
            var source = Source.FeatureSource;
            var featureClass = FeatureClass;
            var grouping = CreateGroupingOptions(true);

            var cursor = new PolygonCentroidCursor(source, Source.UseSelection, featureClass, grouping, Source.WeightFieldName, Source.PointLocation);
            cursor.HasZ = source.GetHasZ();
            cursor.IncludeAllParts = source.HasMeasures();

            var editOperation = CreateEditOperation("");

            // Invalidating before and after the cursor run brackets every row the cursor writes to
            // the feature class.
            editOperation.Callback(context => {
                context.Invalidate(featureClass);
                cursor.Execute(cancelTracker, null);
                context.Invalidate(featureClass);
            }, featureClass);

            await editOperation.ExecuteAsync().EnsureSucceeded(true);
        }
    }
}
