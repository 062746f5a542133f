/*
 * Builds polygons from the source features into the output feature class inside a single edit
 * operation. When label points are enabled, ValidateAsync first adds a copy of the chosen label
 * field to the output and records its position in ObjectIds. ProcessAsync then hands that position
 * to the building cursor as Limit. ValidateAsync must therefore run before ProcessAsync.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using System.Threading.Tasks;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class AlignPolygonsJob : SpatialOperationBase<PolygonBuildOptions>
    {
        private const string LabelField = "Label";
        /// <summary>
        /// Index in ObjectIds of the entry appended for the label field, or -1 when no label field
        /// was added.
        /// </summary>
        private int lastLabel = -1;

        public AlignPolygonsJob(PolygonBuildOptions xArgs)
            : base(GeometryType.Polygon, xArgs)
        {
        }

        protected override int Priority => 4;

        protected override async Task ValidateAsync(ICancelTracker cancelTracker)
        {
            await base.ValidateAsync(cancelTracker);
            if (Source.UseLabelPoints)
            {
                // Copies the chosen label-point field's definition, so the output field keeps its
                // type but gets a new name and alias.
                var labelField = FieldDescriptor.Create(Source.LabelPointFeatureClass.GetField(Source.LabelFieldIndex));
                labelField.Name = StringResourceDecoder.Decrypt("", 58486);
                labelField.Alias = StringResourceDecoder.Decrypt("", 58486);
                if (await AddField(OutputName, FeatureClass, labelField))
                {
                    // The entry is appended only when AddField reports success; with three entries
                    // already present, Count becomes 4 and lastLabel is 3.
                    ObjectIds.Add(-1);
                    lastLabel = ObjectIds.Count - 1;
                }
            }
        }

        protected override async Task ProcessAsync(ICancelTracker cancelTracker)
        {
            var featureClass = FeatureClass;
            var grouping = CreateGroupingOptions(true);
            var xProj = Source.FeatureSource.GetSpatialReference();
            var gridOffset = Source.Tolerance;
            // A zero tolerance falls back to the spatial reference's XY tolerance; otherwise the
            // configured value is converted from its units to map units.
            double tolerance = gridOffset.Value != 0d
                ? GeometryHelpers.ToMapUnits(gridOffset.Value, gridOffset.Units, xProj)
                : xProj.XYTolerance;

            var builder = new PolygonBuildingCursor(Source.FeatureSource, Source.UseSelection, Source.PolygonBuildingAlgorithm, null,
                                                    featureClass, grouping, tolerance, new QueryParameters
                                                    {
                                                        IsEnabled = Source.UseLabelPoints,
                                                        Offset = Source.LabelFieldIndex,
                                                        Limit = lastLabel,
                                                        Template = Source.LabelPointFeatureClass,
                                                        IsReversed = Source.LabelPointHasSelectedFeatures
                                                    });

            EditOperation xEdit = CreateEditOperation("No-Feature Align");
            xEdit.Callback(context =>
            {
                // The feature class is invalidated both before and after the cursor writes to it.
                context.Invalidate(featureClass);
                builder.Execute(cancelTracker, null);
                context.Invalidate(featureClass);
            }, featureClass);
            await xEdit.ExecuteAsync().EnsureSucceeded(true);
        }
    }
}
