/*
 * Adds optional part-id and width fields to a point feature class, then fills that class from a
 * source feature layer inside one edit operation. Validation creates whichever of the two fields
 * has a name, through the geoprocessing Add Fields tool, and records their indexes in ObjectIds.
 * Processing hands those indexes and names to a WidthPointCursor, which reads the source, or only
 * its selection, through a PolygonPointExtractor. ValidateAsync therefore has to run before
 * ProcessAsync. Cancellation reaches the extractor through a static tracker that ProcessAsync sets
 * first.
 */
namespace SoldeVik.TelroDor.Internal
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using ArcGIS.Core.Data;
    using ArcGIS.Core.Geometry;
    using ArcGIS.Desktop.Editing;
    using SoldeVik.TelroDor.Core;

    internal sealed class PartWidthFieldTool : FeatureImporter<AddFieldsParameters>
    {
        /// <summary>
        /// Static so that the static CheckCancelled callback can reach it, which means every
        /// instance shares the tracker from the latest ProcessAsync call.
        /// </summary>
        private static ICancelTracker s_cancelTracker;

        public override bool RequiresSpatialReference => false;

        public PartWidthFieldTool(AddFieldsParameters arguments) : base(GeometryType.Point, arguments)
        {
        }

        protected override async Task ValidateAsync(
            ICancelTracker cancelTracker)
        {
            await base.ValidateAsync(cancelTracker);

            FeatureSource featureSource = Source.FeatureSource;
            var fields = new List<GeoprocessingHelpers.FieldDefinition>();

            var partIdFieldName = Source.PartIdFieldName;
            if (!string.IsNullOrEmpty(partIdFieldName))
            {
                fields.Add(new GeoprocessingHelpers.FieldDefinition(partIdFieldName, FieldType.Integer, null));
            }

            var widthFieldName = Source.WidthFieldName;
            if (!string.IsNullOrEmpty(widthFieldName))
            {
                fields.Add(new GeoprocessingHelpers.FieldDefinition(widthFieldName, FieldType.Double, null));
            }

            // With neither name set there is nothing to add, so ObjectIds keeps whatever the base
            // validation left in it.
            if (fields.Count <= 0)
                return;

            // Both fields are added in one tool call, and CheckResult rejects a failed run before
            // any index lookup.
            var result = await GeoprocessingHelpers.AddFields(FeatureClass, default(CancellationToken?), fields.ToArray());
            GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddFields);

            if (!string.IsNullOrEmpty(partIdFieldName))
            {
                // The index is looked up in the source feature source, and -1 means the field is
                // absent there, so it is skipped.
                var partIdIndex = featureSource.FindField(partIdFieldName);
                if (partIdIndex > -1)
                {
                    ObjectIds.Add(partIdIndex);
                }
            }

            if (!string.IsNullOrEmpty(widthFieldName))
            {
                var widthIndex = featureSource.FindField(widthFieldName);
                if (widthIndex > -1)
                {
                    ObjectIds.Add(widthIndex);
                }
            }
        }

        protected override async Task ProcessAsync(
            ICancelTracker cancelTracker)
        {
            s_cancelTracker = cancelTracker;
            FeatureSource featureSource = Source.FeatureSource;

            using var extractor = new PolygonPointExtractor(CheckCancelled);

            var options = new DefaultOptions();
            options.SpatialReference = featureSource.SpatialReference;
            // The extractor works in the source's spatial reference.
            extractor.UpdateSpatialReference(options);

            var featureWriter = new WidthPointCursor(featureSource, Source.UseSelection, null, extractor);
            featureWriter.FeatureClass = FeatureClass;
            featureWriter.ObjectIds = ObjectIds;
            featureWriter.PartIdFieldName = Source.PartIdFieldName;
            featureWriter.WidthFieldName = Source.WidthFieldName;

            var featureClass = FeatureClass;

            EditOperation operation = CreateEditOperation("");
            // The output class is invalidated both before and after the cursor writes its rows.
            operation.Callback(context =>
            {
                context.Invalidate(featureClass);
                featureWriter.Execute(cancelTracker, null);
                context.Invalidate(featureClass);
            }, featureClass);

            await operation.ExecuteAsync().EnsureSucceeded(true);
        }

        private static bool CheckCancelled(int value)
        {
            // The int argument is ignored, so the call either throws on cancellation or returns
            // true.
            s_cancelTracker.ThrowIfCancellationRequested();
            return true;
        }
    }

    internal sealed class AddFieldsParameters : SourceProperties
    {
        public string PartIdFieldName;
        public string WidthFieldName;
    }
}
