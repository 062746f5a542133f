/*
 * Finds multipart polygon features. The tool builds its parameters: an input feature class, an
 * optional extent, select and zoom flags, and an optional integer count field. It validates each
 * parameter by name. On execute it records usage statistics, fills a LayerSelector from the
 * parameter values and reports the count that SelectAsync returns. The customizable properties are
 * copied into the parameters on load and read back from them on save, so the choices persist
 * between runs.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Tools.FindMultipart
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class FindMultipartFeaturesTool : ToolBase
    {
        public const string InputFeaturesParamName = "in_features";
        public const string ExtentParamName = "extent";
        public const string SelectMultipartsParamName = "select_output";
        public const string ZoomToMultipartsParamName = "zoom_to_output";

        public const string MultipartsFieldParamName = "multiparts_count_field";

        /// <summary>
        /// Read only in ConstructParameters to set whether the extent parameter starts enabled;
        /// SaveParametersState never writes it back.
        /// </summary>
        [CustomizableProperty(false)]
        public bool UseExtent { get; set; }

        /// <summary>
        /// Copied into the select parameter when parameters are built and loaded, and read back
        /// from it on save.
        /// </summary>
        [CustomizableProperty(true)]
        public bool SelectOutput { get; set; }

        [CustomizableProperty(true)]
        public bool ZoomToOutput { get; set; }


        /// <summary>
        /// Stays null until the first SaveParametersState; while it is null, LoadParametersState
        /// leaves the field parameter as it is.
        /// </summary>
        [CustomizableProperty(null)]
        public MultipartCountFieldName MultipartCountField { get; private set; }

        public override IParameterCollection ConstructParameters()
        {
            var datasetOptions = new DatasetOptions { DatasetType = XtDatasetType.FeatureClass };
            var inputParameter = new SourceItemList(Name, InputFeaturesParamName, datasetOptions, ParameterType.Required, false);

            var extentParameter = new EnvelopeParameter(Name, ExtentParamName, ParameterType.Optional, ParameterDirection.Input)
            {
                Enabled = UseExtent,
            };
            extentParameter.AddHostParameter(inputParameter);

            var selectParameter = new BooleanParameter(Name, SelectMultipartsParamName, ParameterType.Optional, ParameterDirection.Input)
            {
                Value = SelectOutput,
            };

            var zoomParameter = new BooleanParameter(Name, ZoomToMultipartsParamName, ParameterType.Optional, ParameterDirection.Input)
            {
                Value = ZoomToOutput,
            };
            zoomParameter.AddHostParameter(selectParameter);
            // Each update of the zoom parameter runs UpdateZoomToParameter, which keeps zoom
            // dependent on select.
            zoomParameter.AddUpdateHandler(UpdateZoomToParameter);

            var fieldParameter = new FieldParameter(Name, MultipartsFieldParamName, ParameterType.Optional, ParameterDirection.Input)
            {
                FieldType = SoldeVik.TelroDor.Objects.Data.FieldType.Integer,
            };
            fieldParameter.AddHostParameter(inputParameter);

            return new NamedItemCollection { inputParameter, extentParameter, selectParameter, zoomParameter, fieldParameter };
        }

        /// <summary>
        /// Forces zoom off whenever select is off, so select=false with zoom=true becomes
        /// zoom=false. Enabled changes only while an active map view has a map; without one the
        /// zoom value is still cleared, but its enabled state stays as it was.
        /// </summary>
        private Task UpdateZoomToParameter()
        {
            var doSelectOutput = ((BooleanParameter)Parameters[SelectMultipartsParamName]).Value;

            Map map = MapView.Active?.Map;
            if (map != null)
                Parameters[ZoomToMultipartsParamName].Enabled = doSelectOutput;

            if (!doSelectOutput)
                ((BooleanParameter)Parameters[ZoomToMultipartsParamName]).Value = false;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Checks one parameter per call, chosen by its name; any other name returns the result
        /// unchanged.
        /// </summary>
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            // Yields first, so the checks run as a continuation rather than on the caller's
            // current step.
            await Task.Yield();

            switch (param.Name)
            {
                case InputFeaturesParamName:
                    // A selection that is not a polygon geometry source, including a null
                    // selection, adds a high-severity error.
                    if (((IDataSourceCollection2)param).Selected is not IGeometryDataSource { ShapeType: Objects.Geometry.GeometryType.Polygon })
                        result.AddError(Properties.Resources.FindMultipartInvalidInputMessage, ErrorSeverity.High);
                    break;
                case MultipartsFieldParamName:
                    ParameterValidator.ValidateDatasetFields(result, (FieldParameter)param, (IDataSourceCollection2)Parameters[InputFeaturesParamName]);
                    break;
                case ExtentParamName:
                    var envelope = ((EnvelopeParameter)param).Extent;
                    // The minimum side is the spatial reference XY tolerance, or 1e-10 when either
                    // the envelope or its reference is missing. Example: with tolerance 0.001, a 5
                    // by 0.0005 envelope fails on its height.
                    var minSize = envelope?.SpatialRef?.XYTolerance ?? 1e-10;

                    // The null test comes first so that IsEmpty and the extent calls never run on
                    // null; a missing extent is reported as an error even though the parameter is
                    // optional.
                    if (envelope == null || envelope.IsEmpty || envelope.ComputeExtentX() < minSize || envelope.ComputeExtentY() < minSize)
                        result.AddError(Properties.Resources.FindMultipartInvalidExtentMessage, ErrorSeverity.High);
                    break;
            }

            return result;
        }

        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[InputFeaturesParamName];
            var inputDataSource = inputDataSourceParameter.FirstEntry;

            // The selection is used only when options or the parameter asks for it and the input
            // actually has one; short-circuiting skips the HasSelection await when neither flag is
            // set.
            var useInputSelection = (options?.Enabled == true || inputDataSourceParameter.UseSelection)
                && await inputDataSourceParameter.HasSelection.GetValueAsync();

            // QueuedTask.Run moves the statistics calls onto the ArcGIS Pro worker thread, and the
            // call is awaited before the extent is read.
            var task = QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useInputSelection);
            });

            await task;

            var extentValue = ((EnvelopeParameter)parameters[ExtentParamName]).Extent;

            // The extent is null when the value is not an IValueWrapper<Envelope>; the UseExtent
            // statistic is false for both a null and an empty envelope.
            var extent = (extentValue as IValueWrapper<Envelope>)?.Value;

            StatisticsManager.SetValue(Name, StatisticsPropertyType.UseExtent, !(extent == null || extent.IsEmpty));

            var selectOutput = ((BooleanParameter)parameters[SelectMultipartsParamName]).Value;
            var zoomToOutput = ((BooleanParameter)parameters[ZoomToMultipartsParamName]).Value;

            StatisticsManager.SetValue(Name, StatisticsPropertyType.SelectMultipart, selectOutput);
            StatisticsManager.SetValue(Name, StatisticsPropertyType.ZoomToMultipart, zoomToOutput);

            var fieldParameter = (FieldParameter)parameters[MultipartsFieldParamName];
            // The field is written only when the parameter is non-empty, AddField is set and a
            // name is given; otherwise FieldName is passed as null.
            var addField = !fieldParameter.IsEmpty2 && fieldParameter.AddField && !string.IsNullOrEmpty(fieldParameter.Value);

            StatisticsManager.SetValue(Name, StatisticsPropertyType.AddPartsField, addField);

            var findMultpartParameters = new LayerSelector()
            {
                SourceLayer = inputDataSource.ToFeatureSource(),
                ClearExisting = useInputSelection,
                SearchExtent = extent,
                ZoomToResult = selectOutput,
                AppendSelection = zoomToOutput,
                FieldName = addField ? fieldParameter.Value : null
            };

            // trackCancel is handed to SelectAsync, and the count it returns fills the result
            // message; no message is added when messages is null.
            var featureCount = await findMultpartParameters.SelectAsync(trackCancel);

            if (messages != null)
            {
                var results = string.Format(Properties.Resources.FindMultipartResultMessage, featureCount);

                messages.AddMessage(results);
            }
        }

        public override void LoadParametersState()
        {
            // The base state loads first, then the saved flags overwrite the select and zoom
            // values.
            base.LoadParametersState();

            ((BooleanParameter)Parameters[SelectMultipartsParamName]).Value = SelectOutput;
            ((BooleanParameter)Parameters[ZoomToMultipartsParamName]).Value = ZoomToOutput;

            if (MultipartCountField != null)
            {
                var fieldParameter = (FieldParameter)Parameters[MultipartsFieldParamName];
                fieldParameter.AddField = MultipartCountField.Add;
                fieldParameter.Value = MultipartCountField.FieldName;
            }
        }

        public override void SaveParametersState()
        {
            base.SaveParametersState();

            SelectOutput = ((BooleanParameter)Parameters[SelectMultipartsParamName]).Value;
            ZoomToOutput = ((BooleanParameter)Parameters[ZoomToMultipartsParamName]).Value;

            // Created on the first save so that the field settings have an object to be stored in.
            if (MultipartCountField == null)
                MultipartCountField = new MultipartCountFieldName();

            var fieldParameter = (FieldParameter)Parameters[MultipartsFieldParamName];
            MultipartCountField.Add = fieldParameter.AddField;
            MultipartCountField.FieldName = fieldParameter.Value;
        }

        /// <summary>
        /// Holds the saved count-field choice; its attributes carry the values true for Add and
        /// "Parts" for FieldName.
        /// </summary>
        public sealed class MultipartCountFieldName
        {
            [CustomizableProperty(true)]
            public bool Add { get; set; }

            [CustomizableProperty("Parts")]
            public string FieldName { get; set; }
        }
    }
}
