/*
 * Sets up a tool that takes an input and an overlay feature class and writes an output feature
 * class, with optional carried-over fields, optional id fields and an XY tolerance.
 * ConstructParameters builds the parameters and links them through host parameters and update
 * handlers. ValidateParameterInternal checks each parameter against the others as it changes.
 * Execute records usage statistics, reads the input's geometry type and M and Z flags, and hands
 * all resolved values to a FieldSyncJob. SaveParametersState and LoadParametersState copy the two
 * id-field settings to and from the customizable InputIdField and OverlayIdField properties.
 */
using SoldeVik.TelroDor.Parameters;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Parameters;
using ShapeType = ArcGIS.Core.Geometry.GeometryType;

namespace SoldeVik.TelroDor.Tools.Identity
{
    /// <summary>
    /// IsHidden is set, and the two nested config types are what carry the id-field choices across
    /// sessions through the state save and load methods below.
    /// </summary>
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class IdentityTool : ToolBase
    {
        /// <summary>
        /// Holds the add flag and name of the input id field; SaveParametersState fills it from the
        /// "inputIdField" parameter and LoadParametersState writes it back.
        /// </summary>
        public sealed class InputIdFieldConfig
        {
            [CustomizableProperty(true)]
            public bool Add { get; set; }
            [CustomizableProperty("INPUT_OID")]
            public string FieldName { get; set; }
        }
        /// <summary>
        /// Same role as InputIdFieldConfig, but for the "overlayIdField" parameter.
        /// </summary>
        public sealed class OverlayIdFieldConfig
        {
            [CustomizableProperty(true)]
            public bool Add { get; set; }
            [CustomizableProperty("OVER_OID")]
            public string FieldName { get; set; }
        }
        /// <summary>
        /// May be null until SaveParametersState first runs; LoadParametersState then leaves the
        /// parameter as constructed.
        /// </summary>
        [CustomizableProperty]
        public InputIdFieldConfig InputIdField { get; set; }
        [CustomizableProperty]
        public OverlayIdFieldConfig OverlayIdField { get; set; }
        /// <summary>
        /// The parameter names given here are the keys that validation, Execute and the state
        /// methods use to look parameters up, so renaming one means changing every lookup.
        /// </summary>
        public override IParameterCollection ConstructParameters()
        {
            // Both feature parameters accept the same four geometry types; which overlay type
            // suits which input type is checked later in validation.
            var allTypes = new[] { GeometryType.Point, GeometryType.Multipoint, GeometryType.Polyline, GeometryType.Polygon };
            var inFeaturesParameter = new SourceItemList(Name, "InputFeatures",
                new DatasetOptions { DatasetType = XtDatasetType.FeatureClass, GeometryTypes = allTypes }, ParameterType.Required, false);
            var overlayFeaturesParameter = new SourceItemList(Name, "OverlayFeatures",
                new DatasetOptions { DatasetType = XtDatasetType.FeatureClass, GeometryTypes = allTypes }, ParameterType.Required, false);

            // Hosted by both feature parameters so it depends on both, and its update handler
            // re-derives it from the input features.
            var outputFCParameter = new OutputFeatureClassParameter(Name, "OutputFeatureClass", ParameterType.Required);
            outputFCParameter.AddHostParameter(inFeaturesParameter);
            outputFCParameter.AddHostParameter(overlayFeaturesParameter);
            outputFCParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            // Each field list is hosted by its own feature parameter, so it offers that source's
            // fields.
            var inputFieldsParameter = new FieldListParameter(Name, "InputFields", ParameterType.Optional);
            inputFieldsParameter.AddHostParameter(inFeaturesParameter);
            // The id-field parameters are hosted by the output rather than the inputs, so their
            // names are judged against the output feature class.
            var inputIdFieldParameter = new FieldParameter(Name, "inputIdField", ParameterType.Optional, ParameterDirection.Input);
            inputIdFieldParameter.AddHostParameter(outputFCParameter);

            var overlayFieldsParameter = new FieldListParameter(Name, "OverlayFields", ParameterType.Optional);
            overlayFieldsParameter.AddHostParameter(overlayFeaturesParameter);
            var overlayIdFieldParameter = new FieldParameter(Name, "overlayIdField", ParameterType.Optional, ParameterDirection.Input);
            overlayIdFieldParameter.AddHostParameter(outputFCParameter);

            // Minimum keeps negative tolerances out in the UI, and the "xyTolerance" validation
            // case reports them as an error as well.
            var toleranceParameter = new LinearUnitParameter(Name, "xyTolerance", ParameterType.Optional, ParameterDirection.Input)
            {
                Minimum = 0
            };
            toleranceParameter.AddHostParameter(inFeaturesParameter);
            // Re-applies the input's spatial reference to the tolerance units whenever the input
            // features change.
            toleranceParameter.AddUpdateHandler(UpdateUnits);

            return new NamedItemCollection
            {
                inFeaturesParameter, overlayFeaturesParameter, outputFCParameter, inputFieldsParameter, inputIdFieldParameter,
                overlayFieldsParameter, overlayIdFieldParameter, toleranceParameter
            };
        }

        /// <summary>
        /// Adds errors to the given log for the parameter being validated and returns that same
        /// log; parameters with no case pass unchecked.
        /// </summary>
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case "OverlayFeatures":
                    var inputFeaturesParameter = (SourceItemList)Parameters["InputFeatures"];
                    // Input and overlay must first be compatible sources; the geometry-type check
                    // runs only when they are.
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(inputFeaturesParameter, param))
                    {
                        result.AddError(ToolErrors.overlayFeaturesInvalid, ErrorSeverity.High);
                    }
                    else
                    {
                        var inputSource = inputFeaturesParameter.FirstEntry.ToFeatureSource();
                        var inputGeometryType = inputSource == null ? GeometryType.Unknown : inputSource.GetGeometryType().ToGeometryType();
                        var overlaySource = ((SourceItemList)param).FirstEntry.ToFeatureSource();
                        var overlayGeometryType = overlaySource == null ? GeometryType.Unknown : overlaySource.GetGeometryType().ToGeometryType();
                        // Compares the enum values by their order, so an overlay whose type sorts
                        // before the input's type is rejected; if either type equals the enum's
                        // default value the check is skipped.
                        if (inputGeometryType != default && overlayGeometryType != default && overlayGeometryType < inputGeometryType)
                        {
                            result.AddError(ToolErrors.overlayGeometryTypeInvalid, ErrorSeverity.High);
                        }
                    }
                    break;

                case "OutputFeatureClass":
                    // The output is checked against each source separately, so both errors can be
                    // reported at once.
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters["InputFeatures"], param))
                    {
                        result.AddError(ToolErrors.outputFeatureClassInputInvalid, ErrorSeverity.High);
                    }
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters["OverlayFeatures"], param))
                    {
                        result.AddError(ToolErrors.outputFeatureClassOverlayInvalid, ErrorSeverity.High);
                    }
                    break;

                case "xyTolerance":
                    if (((LinearUnitParameter)param).Value < 0d)
                    {
                        result.AddError(ToolErrors.xyToleranceInvalid, ErrorSeverity.High);
                    }
                    break;

                // Collects the names the output will also receive: selected overlay fields,
                // selected input fields and, when it is to be added, the overlay id field as a
                // string. The input id field is validated against the output plus these.
                case "inputIdField":
                    var inputIdFieldParameter = (FieldParameter)param;
                    var inputIdOutputParameter = (OutputFeatureClassParameter)Parameters["OutputFeatureClass"];
                    var inputIdAdditionalFields = new List<FieldDescriptor>();

                    var inputIdOverlayFields = (FieldListParameter)Parameters["OverlayFields"];
                    if (inputIdOverlayFields.SelectedFields != null)
                    {
                        inputIdAdditionalFields.AddRange(inputIdOverlayFields.SelectedFields.Select(f => new FieldDescriptor
                        {
                            Name = f.Name,
                            Type = f.FieldType
                        }));
                    }

                    var inputIdInputFields = (FieldListParameter)Parameters["InputFields"];
                    if (inputIdInputFields.SelectedFields != null)
                    {
                        inputIdAdditionalFields.AddRange(inputIdInputFields.SelectedFields.Select(f => new FieldDescriptor
                        {
                            Name = f.Name,
                            Type = f.FieldType
                        }));
                    }

                    var otherOverlayIdField = (FieldParameter)Parameters["overlayIdField"];
                    // The other id field counts only when its add flag is set and it has a value,
                    // matching when Execute adds it.
                    if (otherOverlayIdField.AddField && !otherOverlayIdField.IsEmpty2)
                    {
                        inputIdAdditionalFields.Add(new FieldDescriptor { Name = otherOverlayIdField.Value, Type = FieldType.String });
                    }

                    // The last argument is false here and true in the overlay id case; that is the
                    // only difference between the two calls.
                    ParameterValidator.ValidateFieldDescriptors(result, inputIdFieldParameter, inputIdOutputParameter, inputIdAdditionalFields, false);
                    break;

                // Mirror of the input id case with the roles swapped: the input id field is the
                // extra string field, so choosing the same name for both id fields is seen from
                // either side.
                case "overlayIdField":
                    var overlayIdFieldParameter = (FieldParameter)param;
                    var overlayIdOutputParameter = (OutputFeatureClassParameter)Parameters["OutputFeatureClass"];
                    var overlayIdAdditionalFields = new List<FieldDescriptor>();

                    var overlayIdOverlayFields = ((FieldListParameter)Parameters["OverlayFields"]).SelectedFields;
                    if (null != overlayIdOverlayFields)
                    {
                        overlayIdAdditionalFields.AddRange(overlayIdOverlayFields.Select(f => new FieldDescriptor
                        {
                            Name = f.Name,
                            Type = f.FieldType
                        }));
                    }

                    var overlayIdInputFields = ((FieldListParameter)Parameters["InputFields"]).SelectedFields;
                    if (null != overlayIdInputFields)
                    {
                        overlayIdAdditionalFields.AddRange(overlayIdInputFields.Select(f => new FieldDescriptor
                        {
                            Name = f.Name,
                            Type = f.FieldType
                        }));
                    }

                    var otherInputIdField = (FieldParameter)Parameters["inputIdField"];
                    if (otherInputIdField.AddField && !otherInputIdField.IsEmpty2)
                    {
                        overlayIdAdditionalFields.Add(new FieldDescriptor { Name = otherInputIdField.Value, Type = FieldType.String });
                    }

                    ParameterValidator.ValidateFieldDescriptors(result, overlayIdFieldParameter, overlayIdOutputParameter, overlayIdAdditionalFields, true);
                    break;

                // Both field lists share this check; an empty or null selection skips it entirely.
                case "InputFields":
                case "OverlayFields":
                    var fieldsParameter = (FieldListParameter)param;
                    var selectedFields = fieldsParameter.SelectedFields;
                    if (fieldsParameter.SelectedFields != null && fieldsParameter.SelectedFields.Any())
                    {
                        var outputWorkspace = ((OutputFeatureClassParameter)Parameters["OutputFeatureClass"]).Workspace;
                        // With no output workspace chosen yet there is no type profile, so no
                        // field type is rejected.
                        var fieldTypeProfile = !string.IsNullOrEmpty(outputWorkspace) ? FieldTypeProfile.ForWorkspace(outputWorkspace) : null;
                        if (fieldTypeProfile != null)
                        {
                            var supportedFieldTypes = fieldTypeProfile.SupportedFieldTypes;
                            // Reports one error for each selected field whose type the output
                            // workspace's profile does not list.
                            foreach (var field in selectedFields.Where(f => !supportedFieldTypes.Contains(f.FieldType)))
                            {
                                result.AddError(ToolErrors.genFormattable(field.Name, "Invalid input id field name '{0}'", ToolErrors.fieldTypeNotSupported), ErrorSeverity.High);
                            }
                        }

                        // Without a profile raster is assumed supported, so the raster check still
                        // runs before an output is chosen.
                        var rasterSupported = fieldTypeProfile != null ? fieldTypeProfile.SupportedFieldTypes.Contains(FieldType.Raster) : true;
                        // The raster pair check runs only when the input field list is validated;
                        // it fails if both the input and the overlay selections contain a raster
                        // field.
                        if (param.Name == "InputFields" && rasterSupported)
                        {
                            var overlayFieldsParameter = (FieldListParameter)Parameters["OverlayFields"];
                            if (fieldsParameter.SelectedFields.Any(f => f.FieldType == FieldType.Raster))
                            {
                                if (overlayFieldsParameter.SelectedFields.Any(f => f.FieldType == FieldType.Raster))
                                {
                                    result.AddError(ToolErrors.multipleRasterFields, ErrorSeverity.High);
                                }
                            }
                        }
                    }
                    break;

            }
            return result;
        }

        /// <summary>
        /// Reads every parameter, records statistics, then builds and awaits the job; cancellation
        /// is passed only to the job.
        /// </summary>
        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters["InputFeatures"];
            var inputDataSource = inputDataSourceParameter.FirstEntry;
            // Selection is used only when the options enable it or the parameter asks for it, and
            // the source actually has a selection; the && short-circuit means HasSelection is
            // awaited only in that case.
            var useInputSelection = ((options is not null && options.Enabled)
                || inputDataSourceParameter.UseSelection)
                && await inputDataSourceParameter.HasSelection.GetValueAsync();

            var overlayDataSourceParameter = (SourceItemList)parameters["OverlayFeatures"];
            var overlayDataSource = overlayDataSourceParameter.FirstEntry;
            var useOverlaySelection = ((options is not null && options.Enabled)
                || overlayDataSourceParameter.UseSelection)
                && await overlayDataSourceParameter.HasSelection.GetValueAsync();

            var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters["OutputFeatureClass"];
            var outputPath = outputFeatureClassParameter.Location;

            var outputWorkspace = outputFeatureClassParameter.Workspace;
            var outputFeatureClassName = outputFeatureClassParameter.DatasetName;

            // The statistics calls read the data sources, so they run inside QueuedTask.Run on
            // ArcGIS Pro's queued worker thread.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useInputSelection);
                ParameterStatistics.SetOverlayDatastoreType(overlayDataSourceParameter, Name);
                ParameterStatistics.SetOverlayRowsCount(overlayDataSourceParameter, Name, useOverlaySelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            var inputFieldDescriptors = ((ISelectedFieldsParameter)parameters["InputFields"]).SelectedFields;

            // A null field list gives a null count and fails the pattern; a count of zero is also
            // skipped, so the statistic is set only for one or more fields.
            if (inputFieldDescriptors?.Count() is int inputFieldsCount && inputFieldsCount > 0)
            {
                StatisticsManager.SetValue(Name, StatisticsPropertyType.InputFieldsCount, inputFieldsCount);
            }

            var addInputIdFieldValue = (FieldParameter)parameters["inputIdField"];
            var addInputIdFieldName = addInputIdFieldValue.Value;
            // The id field is added only when its add flag is set and the name is non-empty; the
            // flag is recorded in the statistics either way.
            var addInputIdField = (addInputIdFieldValue.AddField && !string.IsNullOrEmpty(addInputIdFieldName));
            StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, addInputIdField);


            var overlayFieldDescriptors = ((ISelectedFieldsParameter)parameters["OverlayFields"]).SelectedFields;

            if (overlayFieldDescriptors?.Count() is int overlayFieldsCount && overlayFieldsCount > 0)
            {
                StatisticsManager.SetValue(Name, StatisticsPropertyType.OverlayFieldsCount, overlayFieldsCount);
            }

            var addOverlayIdFieldValue = (FieldParameter)parameters["overlayIdField"];
            var addOverlayIdFieldName = addOverlayIdFieldValue.Value;
            var addOverlayIdField = (addOverlayIdFieldValue.AddField && !string.IsNullOrEmpty(addOverlayIdFieldName));
            StatisticsManager.SetValue(Name, StatisticsPropertyType.AddOverlayIdField, addOverlayIdField);


            var xytoleranceValue = (LinearUnitParameter)parameters["xyTolerance"];
            StatisticsManager.SetValue(Name, StatisticsPropertyType.ToleranceUnits, xytoleranceValue.SelectedUnits);
            // With no selected units, Units stays null; a null tolerance value becomes 0, so the
            // job always gets a number.
            var xyTolerance = new Distance
            {
                Units = xytoleranceValue.SelectedUnits != default ? UnitCatalog.ToUnit(xytoleranceValue.SelectedUnits) : null,
                Value = xytoleranceValue.Value.GetValueOrDefault()
            };

            var inputFeatureSource = inputDataSource.ToFeatureSource();
            // Gathers every resolved value into one options object for the job; the field lists
            // are copied with ToList and stay null when nothing was selected.
            var identityOptions = new SyncOptions
            {
                FeatureSource = inputFeatureSource,
                UseSelection = useInputSelection,
                InputFields = inputFieldDescriptors?.ToList(),
                Destination = overlayDataSource.ToFeatureSource(),
                SkipInvalid = useOverlaySelection,
                ExtraFields = overlayFieldDescriptors?.ToList(),
                WorkspacePath = outputWorkspace,
                Name = outputFeatureClassName,
                FeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName,
                AddSourceIdField = addInputIdField,
                SourceIdFieldName = addInputIdFieldName,
                Overwrite = addOverlayIdField,
                OutputName = addOverlayIdFieldName,
                Mapping = xyTolerance
            };

            // These locals are captured by the lambda below, assigned on the queued thread and
            // read only after the await completes.
            ShapeType geomType = default;
            bool? hasM = null;
            bool? hasZ = null;
            await QueuedTask.Run(() =>
            {
                geomType = inputFeatureSource.GetGeometryType();
                hasM = inputFeatureSource.HasMeasures();
                hasZ = inputFeatureSource.GetHasZ();
            });

            // The job takes the input's geometry type, while M and Z are set afterwards and must
            // be in place before ExecuteAsync runs.
            var job = new FieldSyncJob(identityOptions, geomType);
            job.HasM = hasM;
            job.HasZ = hasZ;
            await job.ExecuteAsync(trackCancel);
        }
        /// <summary>
        /// The base state is saved first; a missing config object is created on demand, so after
        /// this call both properties are non-null.
        /// </summary>
        public override void SaveParametersState()
        {
            base.SaveParametersState();

            if (InputIdField is null)
            {
                InputIdField = new InputIdFieldConfig();
            }
            // Copies the parameter's current add flag and name, even an empty name, into the
            // persisted config.
            var inputIdField = (FieldParameter)Parameters["inputIdField"];
            InputIdField.Add = inputIdField.AddField;
            InputIdField.FieldName = inputIdField.Value;

            if (OverlayIdField is null)
            {
                OverlayIdField = new OverlayIdFieldConfig();
            }
            var overlayIdField = (FieldParameter)Parameters["overlayIdField"];
            OverlayIdField.Add = overlayIdField.AddField;
            OverlayIdField.FieldName = overlayIdField.Value;
        }

        /// <summary>
        /// The base state is restored first; each id-field parameter is overwritten only when its
        /// saved config exists.
        /// </summary>
        public override void LoadParametersState()
        {
            base.LoadParametersState();

            var inputIdFieldValue = InputIdField;
            if (inputIdFieldValue is not null)
            {
                var inputIdField = (FieldParameter)Parameters["inputIdField"];
                inputIdField.AddField = inputIdFieldValue.Add;
                inputIdField.Value = inputIdFieldValue.FieldName;
            }

            var overlayIdFieldValue = OverlayIdField;
            if (overlayIdFieldValue is not null)
            {
                var overlayIdField = (FieldParameter)Parameters["overlayIdField"];
                overlayIdField.AddField = overlayIdFieldValue.Add;
                overlayIdField.Value = overlayIdFieldValue.FieldName;
            }
        }

        /// <summary>
        /// Re-derives the output feature class parameter from the input features alone through
        /// LayerSourceHelpers.DispatchAsync.
        /// </summary>
        private Task UpdateOutputFeatureClass()
        {
            var overlayFeatures = Parameters["OverlayFeatures"];
            var inputFeatures = Parameters["InputFeatures"];
            return LayerSourceHelpers.DispatchAsync(Name, Parameters["OutputFeatureClass"], inputFeatures, false, false);
        }

        /// <summary>
        /// Applies the input features' spatial reference to the tolerance parameter's units; the
        /// work is synchronous, so a completed task is returned.
        /// </summary>
        private Task UpdateUnits()
        {
            var spatialReference = ((SourceItemList)Parameters["InputFeatures"]).GetSpatialReference();
            ((LinearUnitParameter)Parameters["xyTolerance"]).ApplySpatialReference(spatialReference);
            return Task.CompletedTask;
        }
    }
}
