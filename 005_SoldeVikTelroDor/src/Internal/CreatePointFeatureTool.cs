/*
 * Creates point features by loading a SampledPointCursor with the source, selection flag, target
 * feature class, object IDs and point settings, then running it inside one edit operation whose
 * result is awaited.
 */
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class CreatePointFeatureTool : FeatureImporter<PointCreationOptions>
    {
        public CreatePointFeatureTool(PointCreationOptions options)
            : base(GeometryType.Point, options)
        {
        }

        protected override async Task ProcessAsync(ICancelTracker cancelTracker)
        {
            var feature = new SampledPointCursor(this.Source.FeatureSource, this.Source.UseSelection, null);
            feature.FeatureClass = this.FeatureClass;
            feature.ObjectIds = this.ObjectIds;
            feature.Category = this.Source.PointType;
            feature.Direction = this.Source.Direction;
            feature.PointCount = this.Source.Count;
            feature.Spacing = this.Source.Size;

            var editOp = this.CreateEditOperation("Get xy");
            // Running the cursor inside Callback puts its writes into this single edit operation,
            // and the trailing FeatureClass argument names the dataset that the callback edits.
            editOp.Callback(context =>
            {
                // Invalidating both before and after the cursor run marks the feature class for
                // redraw around its changes.
                context.Invalidate(this.FeatureClass);
                feature.Execute(cancelTracker, null);
                context.Invalidate(this.FeatureClass);
            }, this.FeatureClass);

            await editOp.ExecuteAsync().EnsureSucceeded(true);
        }
    }
}
