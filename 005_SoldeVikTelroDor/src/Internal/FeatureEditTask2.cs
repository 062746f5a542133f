using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A class that writes the polygons built <br/>
    /// from the source features into the target feature class <br/>
    /// within a single edit operation.
    /// </summary>
    internal sealed class FeatureEditTask2 : SpatialOperationBase<GroupingSettings>
    {
        public FeatureEditTask2(GroupingSettings settings) : base(GeometryType.Polygon, settings)
        {

        }

        protected override async Task ProcessAsync(ICancelTracker cancelTracker)
        {
            var featureClass = GetTargetFeatureClass();
            var options = CreateGroupingOptions(false);
            var geometryLoader = new FeatureGeometryLoader(Source.FeatureSource, Source.UseSelection, null, featureClass, options);

            var editOperation = CreateEditOperation(StringResourceDecoder.Decrypt("", 61828));
            editOperation.Callback(context =>
            {
                context.Invalidate(featureClass);
                geometryLoader.Execute(cancelTracker, null);
                context.Invalidate(featureClass);
            }, featureClass);

            await editOperation.ExecuteAsync().EnsureSucceeded(true);
        }
    }
}
