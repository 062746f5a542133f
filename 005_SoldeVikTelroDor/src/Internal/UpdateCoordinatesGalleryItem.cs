/*
 * Adds any missing X, Y and Z coordinate fields to a feature class and then fills them from the
 * features' geometry inside one edit operation. PrepareAsync adds the fields through the
 * geoprocessing Add Fields tool. FinalizeAsync builds a CoordinateFieldGeometry draft from the
 * shared ImportSettings and runs it through an edit callback. Both methods read the same
 * CoordinateValues map, so a field name only matters where that map gives it for a parameter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.Geoprocessing;
using ArcGIS.Desktop.Editing;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FieldImportCommand(ImportSettings settings) : FeatureClassTaskBase<ImportSettings>(settings)
    {
        /// <summary>
        /// Holds what the edit callback needs, because the callback delegate takes only the edit
        /// context.
        /// </summary>
        internal sealed class EditWorkItem
        {
            public FeatureClass FeatureClass;
            public CoordinateFieldGeometry EditDraft;
            public ICancelTracker CancelTracker;

            /// <summary>
            /// Invalidating the feature class both before and after the draft runs tells the edit
            /// operation that this dataset changes outside the context's own edit methods.
            /// </summary>
            internal void ApplyEdit(EditOperation.IEditContext context)
            {
                context.Invalidate(this.FeatureClass);
                this.EditDraft.Execute(this.CancelTracker, null);
                context.Invalidate(this.FeatureClass);
            }
        }

        protected override async Task PrepareAsync(ICancelTracker cancelTracker)
        {
            FeatureClass featureClass = this.TargetFeatureClass;
            // The field type chosen for each coordinate depends on the convert mode.
            Dictionary<CoordinateParameter, FieldType> fieldTypes = CoordinateFieldTypes.ForConvertMode(this.source.ConvertMode);
            var fields = new List<GeoprocessingHelpers.FieldDefinition>();

            // A missing key leaves xField null, which the empty check below then skips.
            this.source.CoordinateValues.TryGetValue(CoordinateParameter.X, out string xField);
            // FindField returns a negative index when the field is absent, so a field that already
            // exists is reused as it is.
            if (!string.IsNullOrEmpty(xField) && featureClass.GetDefinition().FindField(xField) < 0)
                fields.Add(new GeoprocessingHelpers.FieldDefinition(xField, fieldTypes[CoordinateParameter.X], null));

            this.source.CoordinateValues.TryGetValue(CoordinateParameter.Y, out string yField);
            if (!string.IsNullOrEmpty(yField) && featureClass.GetDefinition().FindField(yField) < 0)
                fields.Add(new GeoprocessingHelpers.FieldDefinition(yField, fieldTypes[CoordinateParameter.Y], null));

            this.source.CoordinateValues.TryGetValue(CoordinateParameter.Z, out string zField);
            if (!string.IsNullOrEmpty(zField) && featureClass.GetDefinition().FindField(zField) < 0)
                fields.Add(new GeoprocessingHelpers.FieldDefinition(zField, fieldTypes[CoordinateParameter.Z], null));

            // Skips the geoprocessing call entirely when every named field already exists.
            if (fields.Count > 0)
            {
                IGPResult result = await GeoprocessingHelpers.AddFields(featureClass, null, fields.ToArray());
                GeoprocessingHelpers.CheckResult(result, GeoprocessingHelpers.ToolNames.AddFields);
            }
        }

        protected override async Task FinalizeAsync(ICancelTracker cancelTracker)
        {
            var workItem = new EditWorkItem();
            workItem.CancelTracker = cancelTracker;

            FeatureSource featureSource = this.source.FeatureSource;
            bool selectedOnly = this.source.UseSelection;
            PointLocation pointLocation = this.source.PointLocation;
            SpatialReference spatialReference = this.source.SpatialReference;
            XyConvertMode convertMode = this.source.ConvertMode;
            // Projects from the source's spatial reference to the requested one.
            ProjectionTransformation transformation = ProjectionTransformation.Create(
                featureSource.SpatialReference,
                spatialReference,
                InstanceHolder37411.GetExtent(featureSource, false, null, false));

            var draft = new CoordinateFieldGeometry(featureSource, selectedOnly);
            // Conversion is switched on for any convert mode other than the enum's default value.
            draft.ConvertCoordinates = convertMode != default;
            draft.ConvertMode = convertMode;
            draft.PointLocation = pointLocation;
            draft.SpatialReference = spatialReference;
            draft.ProjectionTransformation = transformation;
            workItem.EditDraft = draft;

            // Unlike PrepareAsync, an empty name is still assigned here whenever the key is
            // present.
            if (this.source.CoordinateValues.TryGetValue(CoordinateParameter.X, out string fieldName))
                workItem.EditDraft.XFieldName = fieldName;
            if (this.source.CoordinateValues.TryGetValue(CoordinateParameter.Y, out fieldName))
                workItem.EditDraft.YFieldName = fieldName;
            if (this.source.CoordinateValues.TryGetValue(CoordinateParameter.Z, out fieldName))
                workItem.EditDraft.ZFieldName = fieldName;

            workItem.FeatureClass = this.TargetFeatureClass;

            EditOperation editOperation = this.CreateEditOperation(StringResourceDecoder.Decrypt("", 62779));
            // Registers ApplyEdit against the feature class so the draft runs as part of this
            // single edit operation.
            editOperation.Callback(new Action<EditOperation.IEditContext>(workItem.ApplyEdit), workItem.FeatureClass);
            await editOperation.ExecuteAsync().EnsureSucceeded(true);
        }
    }

    internal sealed class ImportSettings : SelectionSourceBase
    {
        public PointLocation PointLocation;
        public XyConvertMode ConvertMode;
        /// <summary>
        /// Maps each coordinate parameter to the name of its target field; a parameter with no
        /// entry gets no field.
        /// </summary>
        public IReadOnlyDictionary<CoordinateParameter, string> CoordinateValues;
    }
}
