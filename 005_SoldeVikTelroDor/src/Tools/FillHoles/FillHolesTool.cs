/*
 * Defines a hidden, customizable tool for polygon feature classes that collects input features, an
 * output feature class, an optional measurement spatial reference, an optional maximum area and an
 * optional source id field. ConstructParameters builds these parameters, links their dependencies
 * and registers update callbacks, which then adjust the output, spatial reference and max area
 * parameters as the input changes. ValidateParameterInternal adds compatibility checks and
 * warnings for single parameters. Execute reads the final values, converts the max area, records
 * usage statistics and runs an AlignPolygonsOperation with the max area as its tolerance.
 * LoadParametersState and SaveParametersState copy the max area and id field settings between the
 * parameters and the two hidden properties.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;

using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SpatialReference = ArcGIS.Core.Geometry.SpatialReference;

namespace SoldeVik.TelroDor.Tools.FillHoles
{
   [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
   public sealed class FillHolesTool : ToolBase
   {
      /// <summary>
      /// Geometry type accepted as input; it matches the polygon-only filter that
      /// ConstructParameters puts on the input parameter.
      /// </summary>
      internal const GeometryType InputFeaturesGeometryTypes = GeometryType.Polygon;

      /// <summary>
      /// Persisted max area value and units. It stays null until SaveParametersState first runs,
      /// and LoadParametersState skips restoring it while null.
      /// </summary>
      [CustomizableProperty(IsHidden = true)]
      public MaxAreaConfig MaxArea { get; set; }

      /// <summary>
      /// Persisted id field settings. Only this class can assign it, and it does so lazily in
      /// SaveParametersState; LoadParametersState ignores it while null.
      /// </summary>
      [CustomizableProperty(IsHidden = true)]
      public IdField IdField { get; private set; }

      public override IParameterCollection ConstructParameters()
      {
         SourceItemList inputDataSourceParameter;
         OutputFeatureClassParameter outFeatureClassParameter;
         SpatialReferenceParameter spatialReferenceParameter;
         NumericParameter maxAreaParameter;
         FieldParameter idFieldParameter;

         // The tool name is passed to every factory so each parameter is tied to this tool.
         var toolName = StatisticsKeyResolver.GetToolName(this);
         // The input list only offers feature classes whose geometry type is polygon.
         var inputDataSourceFiltering = DatasetFilterFactory.Create();
         DatasetTypeAssigner.SetDatasetType(inputDataSourceFiltering, XtDatasetType.FeatureClass);
         SelfHolder0153.SetGeometryTypes(inputDataSourceFiltering, new[] { GeometryType.Polygon });
         inputDataSourceParameter = FeatureClassParameterFactory.Create(toolName, ParameterNames.InputFeatures, inputDataSourceFiltering, ParameterType.Required, false);

         outFeatureClassParameter = SelfHolder0173.CreateOutputFeatureClassParameter(toolName, ParameterNames.OutputFeatures, ParameterType.Required);
         // Each SetDependency links a parameter to ones it relies on, and the registered callback
         // is how that parameter is refreshed when they change.
         ParameterValueSetter.SetDependency(outFeatureClassParameter, inputDataSourceParameter);
         ParameterCallbackRegistrar.RegisterUpdateCallback(outFeatureClassParameter, UpdateOutputFeatureClass);

         spatialReferenceParameter = SpatialRefParameterFactory.Create(toolName, ParameterNames.MeasurementSpatialReference, ParameterType.Optional, ParameterDirection.Input);
         ParameterValueSetter.SetDependency(spatialReferenceParameter, inputDataSourceParameter);
         ParameterCallbackRegistrar.RegisterUpdateCallback(spatialReferenceParameter, UpdateMeasurementSpatialReference);

         maxAreaParameter = SharedInstanceHolder134.CreateNumericParameter(toolName, ParameterNames.MaxArea, ParameterType.Optional, ParameterDirection.Input);
         // A default of 0 is also what Execute gets when the value is missing, and Execute treats
         // both as no area limit to convert.
         SharedInstanceHolder135.SetDefaultValue(maxAreaParameter, 0d);
         SharedInstanceHolder136.SetUnitsFilter(maxAreaParameter, UnitCatalog.DefaultAreaUnits);
         ParameterValueSetter.SetDependency(maxAreaParameter, inputDataSourceParameter);
         // Max area depends on both the input and the measurement spatial reference, because
         // UpdateMaxArea reads its units from that spatial reference.
         ParameterValueSetter.SetDependency(maxAreaParameter, spatialReferenceParameter);
         ParameterCallbackRegistrar.RegisterUpdateCallback(maxAreaParameter, UpdateMaxArea);

         idFieldParameter = ParameterCreator.CreateFieldParameter(toolName, ParameterNames.IdFieldName, ParameterType.Optional, ParameterDirection.Input);
         ParameterValueSetter.SetDependency(idFieldParameter, inputDataSourceParameter);
         // The id field is checked against both the input and the output, matching the two data
         // sources passed to ValidateOidFields.
         ParameterValueSetter.SetDependency(idFieldParameter, outFeatureClassParameter);

         // The order of the Add calls sets the order the parameters are listed in.
         var parameters = ParameterBuilderFactory.Create();
         ParameterListBuilder.Add(parameters, inputDataSourceParameter);
         ParameterListBuilder.Add(parameters, outFeatureClassParameter);
         ParameterListBuilder.Add(parameters, spatialReferenceParameter);
         ParameterListBuilder.Add(parameters, maxAreaParameter);
         ParameterListBuilder.Add(parameters, idFieldParameter);
         return parameters;
      }

      /// <summary>
      /// Refreshes the output feature class parameter from the current input through
      /// LayerSourceHelpers.DispatchAsync; parameters are found by their ParameterNames keys.
      /// </summary>
      private async Task UpdateOutputFeatureClass()
      {
         var inputDataSourceParameter = (SourceItemList)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.InputFeatures);
         var outFeatureClassParameter = (OutputFeatureClassParameter)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.OutputFeatures);

         await LayerSourceHelpers.DispatchAsync(StatisticsKeyResolver.GetToolName(this), outFeatureClassParameter, inputDataSourceParameter, false, false);
      }

      /// <summary>
      /// Keeps the max area units in step with the measurement spatial reference: with none set the
      /// default area units filter is restored, otherwise the parameter is bound to that spatial
      /// reference.
      /// </summary>
      private async Task UpdateMaxArea()
      {
         var maxAreaParameter = (NumericParameter)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.MaxArea);
         var spatialReferenceParameter = (SpatialReferenceParameter)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.MeasurementSpatialReference);
         var spatialReference = SingletonHolder23012.ToSpatialReference(InstanceHolder2708.GetValue(spatialReferenceParameter));
         if (spatialReference == null)
         {
            SharedInstanceHolder136.SetUnitsFilter(maxAreaParameter, UnitCatalog.DefaultAreaUnits);
            return;
         }

         SharedInstanceHolder161.SetSpatialReference(maxAreaParameter, spatialReference);
      }

      /// <summary>
      /// Refreshes the measurement spatial reference parameter from the input's spatial reference,
      /// then resets it and clears its value if it is not complete.
      /// </summary>
      private Task UpdateMeasurementSpatialReference()
      {
         var inputDataSourceParameter = (SourceItemList)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.InputFeatures);
         var parameter = (SpatialReferenceParameter)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.MeasurementSpatialReference);

         var inputDataSource = InstanceHolder4628.GetDataSource(inputDataSourceParameter);
         var spatialReference = SelfHolder0273.GetSpatialReference(inputDataSourceParameter);
         var spatialReferenceObject = SingletonHolder23412.dyag(spatialReference);
         SharedInstanceHolder137.SetInputSpatialReference(parameter, spatialReferenceObject);

         // A FailedDataSource counts as no input, the same as null.
         var noInputDataSource = inputDataSource == null || inputDataSource is FailedDataSource;
         // The flag passed to Reset is true only when an input exists, is not a FailedDataSource,
         // and its spatial reference is not unknown; for example, an input with an unknown spatial
         // reference gives false.
         ParameterResetter.Reset(parameter, !(noInputDataSource || InstanceHolder05713.IsUnknown(spatialReference)));

         // If the reset leaves the selector incomplete, the value is set to null so that
         // UpdateMaxArea and Execute see no spatial reference.
         if (!CompleteSelectorChecker.IsComplete(parameter))
            StaticHolder385.SetValue(parameter, null);

         return Task.CompletedTask;
      }

      /// <summary>
      /// Adds checks for the output, max area and id field parameters; any other parameter name
      /// falls through and the log is returned unchanged.
      /// </summary>
      protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
      {
         string name = InstanceHolder1339.GetName(param);
         switch (name)
         {
            case ParameterNames.OutputFeatures:
               // The output must be compatible with the current input features; if not, an error
               // message is added.
               if (!await SelfHolder0683.CheckCompatibility(param, InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.InputFeatures)))
                  StaticHolder057.cwby(result, SelfHolder0693.GetMessage(), ErrorSeverity.Unspecified);
               break;
            case ParameterNames.MaxArea:
               NumericParameter maxAreaParameter = (NumericParameter)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.MaxArea);
               SpatialReferenceParameter spatialReferenceParameter = (SpatialReferenceParameter)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.MeasurementSpatialReference);
               SpatialReference spatialReference = SingletonHolder23012.ToSpatialReference(InstanceHolder2708.GetValue(spatialReferenceParameter));
               // The max area warning only applies to a geographic measurement spatial reference;
               // a missing or non-geographic one adds nothing.
               if (spatialReference == null || !SelfHolder4152.IsGeographic(spatialReference))
                  break;
               double? maxArea = SharedInstanceHolder149.GetValue(maxAreaParameter);
               // On a nullable double the comparison is false for null, so both null and 0 skip
               // the warning. Example: a geographic spatial reference with max area 5 reaches the
               // warning, and a null value does not.
               if (!(maxArea > 0d))
                  break;
               // Which geographic warning is used depends on whether the spatial reference
               // parameter is set to follow the input.
               WarningMessageWriter.AddWarning(result, StaticHolder399.IsAsInput(spatialReferenceParameter) ? SharedInstanceHolder162.CreateGeographicInputWarning() : SharedInstanceHolder163.CreateGeographicWarning(), WarningLevel.Unspecified);
               break;
            case ParameterNames.IdFieldName:
               ParameterValidator.ValidateOidFields(result, (FieldParameter)param, (IDataSourceCollection2)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.InputFeatures), (IDatasetSource)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.OutputFeatures), null, true);
               break;
         }
         return result;
      }

      /// <summary>
      /// Reads all parameter values, prepares input and output on the worker thread, works out the
      /// effective max area, records statistics and runs the operation; messages are written only
      /// when a message sink is given.
      /// </summary>
      public override async Task Execute(IParameterCollection parameters, ICancelTracker cancelTracker = null, OptionSet options = null, IToolMessages messages = null)
      {
         var inputDataSourceParameter = (SourceItemList)InstanceHolder1359.GetParameter(parameters, ParameterNames.InputFeatures);
         var inputDataSource = InstanceHolder4628.GetDataSource(inputDataSourceParameter);

         // Because && binds tighter than ||, this reads as (options given and asking for
         // selection) or the input has a selection; a true result is then confirmed asynchronously
         // against the input.
         var useInputSelection = options != null && SelfHolder0783.GetUseSelection(options) || DataSourceChecker.HasSelection(inputDataSourceParameter);
         if (useInputSelection) useInputSelection = await DataSourceNameReader.CheckSelectionAsync(inputDataSourceParameter);

         var outFeatureClassParameter = (OutputFeatureClassParameter)InstanceHolder1359.GetParameter(parameters, ParameterNames.OutputFeatures);

         // QueuedTask.Run runs this on the ArcGIS Pro worker thread. The input, selection and
         // output settings are applied there before the output name and definition are read below.
         await QueuedTask.Run(() =>
         {
            DataSourceParameterSetter.Apply(inputDataSourceParameter, StatisticsKeyResolver.GetToolName(this));
            SelfHolder0313.ApplySelection(inputDataSourceParameter, StatisticsKeyResolver.GetToolName(this), useInputSelection);
            OutputParameterSetter.Apply(outFeatureClassParameter, StatisticsKeyResolver.GetToolName(this));
         });
         var outFeatureClass = SingletonHolder2818.GetName(outFeatureClassParameter);

         var outFeatureClassFilterDefinition = SelfHolder0343.GetDataDefinitionFilter(outFeatureClassParameter);
         var outInheritGeometryType = SelfHolder0353.GetInheritGeometryType(outFeatureClassParameter);

         var measurementSpatialReferenceParameter = (SpatialReferenceParameter)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.MeasurementSpatialReference);
         var measurementSpatialReference = EnvelopeExtractor.Unwrap<SpatialReference>(InstanceHolder2708.GetValue(measurementSpatialReferenceParameter));

         var maxAreaParameter = (NumericParameter)InstanceHolder1359.GetParameter(parameters, ParameterNames.MaxArea);
         var maxAreaValue = SharedInstanceHolder149.GetValue(maxAreaParameter);
         // A missing max area becomes 0.
         var maxArea = maxAreaValue.GetValueOrDefault();
         // Conversion happens only for a positive value with a projected measurement spatial
         // reference. Example: 0 stays 0, and a value under a geographic or missing spatial
         // reference is passed on in its parameter units unconverted, which is the case
         // ValidateParameterInternal warns about.
         if (maxArea > 0d && SelfHolder4132.IsProjected(measurementSpatialReference))
            maxArea = SharedInstanceHolder150.ConvertArea(maxArea, StaticHolder229.GetUnits(maxAreaParameter), measurementSpatialReference);

         var idFieldParameter = (FieldParameter)InstanceHolder1359.GetParameter(parameters, ParameterNames.IdFieldName);
         var idFieldName = InstanceHolder0709.GetText(idFieldParameter);
         // The source id field is added only when the call on the parameter returns true and the
         // check on the field name returns false.
         var addIdField = InstanceHolder0959.ctes(idFieldParameter) && !SingletonHolder2215.cnwv(idFieldName);

         var toolName = StatisticsKeyResolver.GetToolName(this);
         SingletonHolder23712.AddStatistic(toolName, maxArea, 0d, StatisticsPropertyType.HoleMaxArea);
         SingletonHolder2475.SetStatistic(toolName, StatisticsPropertyType.HoleMaxAreaUnits, StaticHolder229.GetUnits(maxAreaParameter));
         // Classifies the measurement spatial reference for statistics: projected first, then
         // geographic, else unknown, which also covers a missing one.
         var maxAreaMeasureSrType = SelfHolder4132.IsProjected(measurementSpatialReference)
            ? SpatialReferenceType.Projected
            : (SelfHolder4152.IsGeographic(measurementSpatialReference)
               ? SpatialReferenceType.Geographic
               : SpatialReferenceType.Unknown);
         SingletonHolder2475.SetStatistic(toolName, StatisticsPropertyType.MeasurementSpatialReferenceType, maxAreaMeasureSrType);
         SingletonHolder2475.SetStatistic(toolName, StatisticsPropertyType.MeasurementSpatialReferenceAsInput, StaticHolder399.IsAsInput(measurementSpatialReferenceParameter));
         SingletonHolder2475.SetStatistic(toolName, StatisticsPropertyType.AddInputIdField, addIdField);

         // The operation settings come from the input feature source, the confirmed selection
         // flag, the output parameter's naming details, the measurement spatial reference, the
         // effective max area as tolerance, and the id field choice.
         var config = new AlignmentParameters2();
         config.FeatureSource = SelfHolder0333.GetFeatureSource(inputDataSource);
         config.UseSelection = useInputSelection;
         config.Name = outFeatureClassFilterDefinition;
         config.WorkspacePath = outInheritGeometryType;
         config.FeatureDatasetName = outFeatureClassParameter.FeatureDatasetName;
         config.OutputSpatialReference = measurementSpatialReference;
         config.Tolerance = maxArea;
         config.AddSourceIdField = addIdField;
         config.SourceIdFieldName = idFieldName;

         var fillHolesOperation = new AlignPolygonsOperation(config);
         // The operation is awaited with the caller's cancel tracker, which may be null.
         await SharedInstanceHolder155.ExecuteAsync(fillHolesOperation, cancelTracker);

         // The two result checks are independent, so a config error and an empty-filter message
         // can both be reported for the same run.
         if (SharedInstanceHolder156.HasConfigError(fillHolesOperation))
         {
            if (messages != null)
               ToolMessageWriter.Add(messages, SharedInstanceHolder157.CreateConfigErrorMessage());
         }

         if (SharedInstanceHolder158.IsNothingToProcess(fillHolesOperation))
         {
            if (messages != null)
               ToolMessageWriter.Add(messages, SharedInstanceHolder159.CreateEmptyFilterMessage());
         }
      }

      /// <summary>
      /// Calls the base first, then overwrites the max area and id field parameters from the
      /// persisted properties when those exist.
      /// </summary>
      public override void LoadParametersState()
      {
         base.LoadParametersState();

         var config = MaxArea;
         if (config != null)
         {
            NumericParameter maxAreaParameter = (NumericParameter)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.MaxArea);
            SharedInstanceHolder140.SetValue(maxAreaParameter, config.Value);
            StaticHolder232.SetUnits(maxAreaParameter, config.Units);
         }
         if (IdField != null)
         {
            FieldParameter idFieldParameter = (FieldParameter)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.IdFieldName);
            StaticHolder3092.SetChecked(idFieldParameter, SelfHolder0263.GetAddField(IdField));
            StaticHolder2842.SetFieldName(idFieldParameter, InstanceHolder1189.GetFieldName(IdField));
         }
      }

      /// <summary>
      /// Calls the base first, then copies the current max area value and units and the id field
      /// state into the properties, creating either object if needed.
      /// </summary>
      public override void SaveParametersState()
      {
         base.SaveParametersState();

         if (MaxArea == null)
            MaxArea = new MaxAreaConfig();

         NumericParameter maxAreaParameter = (NumericParameter)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.MaxArea);
         MaxArea.Value = NumericValueReader.GetValue(maxAreaParameter);
         MaxArea.Units = StaticHolder229.GetUnits(maxAreaParameter);

         if (IdField == null)
            this.IdField = new IdField();

         FieldParameter idFieldParameter = (FieldParameter)InstanceHolder1359.GetParameter(ToolContextResolver.GetParameters(this), ParameterNames.IdFieldName);
         SelfHolder0233.SetAddField(IdField, InstanceHolder0959.ctes(idFieldParameter));
         SelfHolder0243.SetFieldName(IdField, StaticHolder2792.czsm(idFieldParameter));
      }

      /// <summary>
      /// Max area setting stored with the tool's customization; Value stays nullable so an unset
      /// max area is kept as null.
      /// </summary>
      public sealed class MaxAreaConfig
      {
         [CustomizableProperty]
         public double? Value { get; set; }

         [CustomizableProperty(typeof(XtAreaUnits), 0)]
         public XtAreaUnits Units { get; set; }
      }

      /// <summary>
      /// Keys used both to look parameters up and to pick the case in ValidateParameterInternal, so
      /// a key changed here changes the parameter it refers to in every place it is used.
      /// </summary>
      public static class ParameterNames
      {
         public const string InputFeatures = "in_features";
         public const string OutputFeatures = "out_feature_class";
         public const string MaxArea = "max_area";
         public const string MeasurementSpatialReference = "spatial_ref";
         public const string IdFieldName = "id_field_name";
      }
   }
}
