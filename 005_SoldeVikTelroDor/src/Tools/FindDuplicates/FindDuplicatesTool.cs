/*
 * A duplicate-finding tool for feature classes and tables. ConstructParameters builds the
 * parameter set and links parameters to the ones they depend on, with update handlers that enable,
 * restrict or reset dependent options as the user edits. ValidateParameterInternal checks input,
 * output, field names and tolerances. Execute copies the chosen values into a
 * CreateFeatureClassParameters object, records usage statistics and runs a CreateFeatureClassTask.
 * SaveParametersState and LoadParametersState copy a few values to and from the customizable
 * properties, and the parameter accessors only work once ConstructParameters has filled the
 * Parameters collection.
 */
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Dialogs;

namespace SoldeVik.TelroDor.Tools.FindDuplicates
{
  [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
  public sealed class FindDuplicatesTool : ToolBase
  {
    public const string ToolNameToGenerateDefaultPath = "FindDuplicates";

    /// <summary>
    /// Each accessor looks a parameter up by its key and casts it to the type ConstructParameters
    /// created for that key. A key and its type must change together in both places, or the cast
    /// throws.
    /// </summary>
    private FieldListParameter CompareFieldsParameter =>
      (FieldListParameter)Parameters[ParameterNames.CompareFields];

    private DatasetQuery<SortOrder> SortFieldsParameter =>
      (DatasetQuery<SortOrder>)Parameters[ParameterNames.SortFields];

    private EnumValueParameter<ActionType> RemoveDuplicatesParameter =>
      (EnumValueParameter<ActionType>)Parameters[ParameterNames.RemoveDuplicates];

    private EnumValueParameter<OutputRecordsOption> OutputRecordsParameter =>
      (EnumValueParameter<OutputRecordsOption>)Parameters[ParameterNames.OutputRecords];

    private EnumValueParameter<GroupingIndexType> IndexTypeParameter =>
      (EnumValueParameter<GroupingIndexType>)Parameters[ParameterNames.IndexType];

    private FieldParameter IndexFieldNameParameter =>
      (FieldParameter)Parameters[ParameterNames.IndexFieldName];

    private EnumValueParameter<ZMComparison> ZCompareParameter =>
      (EnumValueParameter<ZMComparison>)Parameters[ParameterNames.CompareZ];

    private EnumValueParameter<ZMComparison> MCompareParameter =>
      (EnumValueParameter<ZMComparison>)Parameters[ParameterNames.CompareM];

    private LinearUnitParameter XYToleranceParameter =>
      (LinearUnitParameter)Parameters[ParameterNames.XYTolerance];

    private DoubleValueParameter ZToleranceParameter =>
      (DoubleValueParameter)Parameters[ParameterNames.ZTolerance];

    private FieldParameter IdFieldNameParameter =>
      (FieldParameter)Parameters[ParameterNames.IdFieldName];

    /// <summary>
    /// Holds the index field name between SaveParametersState and LoadParametersState.
    /// </summary>
    [CustomizableProperty("DUP_index")]
    public string IndexField { get; private set; }

    /// <summary>
    /// Holds the add flag and the name of the ID field. SaveParametersState creates it on first
    /// use, and LoadParametersState reads it without a null check, so it must be set before a load.
    /// </summary>
    [CustomizableProperty(null)]
    public IdField IdField { get; private set; }

    /// <summary>
    /// Keeps the index type chosen before UpdateIndexType forced GROUPS_INDEXES, so the choice can
    /// come back when duplicates-only output is turned off. Until a value is buffered it holds
    /// default(GroupingIndexType).
    /// </summary>
    private GroupingIndexType IndexTypeBufferedValue { get; set; }

    /// <summary>
    /// Persists the output-records choice so LoadParametersState can restore it.
    /// </summary>
    [CustomizableProperty(typeof(OutputRecordsOption), 0)]
    public OutputRecordsOption OutputRecordsOption { get; private set; }


    /// <summary>
    /// Keys used both to register parameters in ConstructParameters and to look them up afterwards,
    /// so they must stay unique.
    /// </summary>
    public static class ParameterNames
    {
      public const string InputDataset = "in_dataset";
      public const string OutputDataset = "out_dataset";
      public const string CompareFields = "fields_to_compare";
      public const string SortFields = "sort_fields";
      public const string RemoveDuplicates = "remove_duplicates";
      public const string OutputRecords = "output_records";
      public const string IndexType = "index_type";
      public const string IndexFieldName = "index_field_name";
      public const string CompareZ = "compare_z";
      public const string CompareM = "compare_m";
      public const string XYTolerance = "xy_tolerance";
      public const string ZTolerance = "z_tolerance";
      public const string IdFieldName = "id_field_name";
    }


    public FindDuplicatesTool() { }

    /// <summary>
    /// Creates thirteen parameters. AddHostParameter declares which parameters each one depends on,
    /// and AddUpdateHandler names the method that recomputes its state or options. The returned
    /// collection is what the accessor properties read by key.
    /// </summary>
    public override IParameterCollection ConstructParameters()
    {
      var datasetOptions = new DatasetOptions();
      // Combined flags let the input be either a feature class or a plain table.
      datasetOptions.DatasetType = XtDatasetType.FeatureClass | XtDatasetType.Table;
      var inputDataSourceParameter = new SourceItemList(Name, ParameterNames.InputDataset, datasetOptions, ParameterType.Required, false);

      var outputDatasetParameter = new DatasetParameter(Name, ParameterNames.OutputDataset);
      outputDatasetParameter.AddHostParameter(inputDataSourceParameter);
      outputDatasetParameter.AddUpdateHandler(UpdateOutputDataset);

      var compareFieldsParameter = new FieldListParameter(Name, ParameterNames.CompareFields, ParameterType.Required);
      compareFieldsParameter.AddHostParameter(inputDataSourceParameter);

      // Every SortOrder value is offered as a choice for each sort field.
      var sortFieldsParameter = new DatasetQuery<SortOrder>(Name, ParameterNames.SortFields, ParameterType.Optional, ParameterDirection.Input)
      {
        Parameters = Enum.GetValues(typeof(SortOrder)).Cast<SortOrder>().ToArray()
      };
      sortFieldsParameter.AddHostParameter(inputDataSourceParameter);

      // Defaults to keeping duplicates, which is the state in which UpdateOptionsPageParameters
      // leaves the index and output-record options enabled.
      var removeDuplicatesParameter = new EnumValueParameter<ActionType>(Name, ParameterNames.RemoveDuplicates, ParameterType.Required, ParameterDirection.Input, null)
      {
        Value = ActionType.DO_NOT_REMOVE
      };

      var outputRecordsParameter = new EnumValueParameter<OutputRecordsOption>(Name, ParameterNames.OutputRecords, ParameterType.Required, ParameterDirection.Input, null);

      var indexTypeParameter = new EnumValueParameter<GroupingIndexType>(Name, ParameterNames.IndexType, ParameterType.Required, ParameterDirection.Input, null);
      // Hosting the index type on the output-records choice lets UpdateIndexType restrict its
      // options whenever that choice changes.
      indexTypeParameter.AddHostParameter(outputRecordsParameter);
      indexTypeParameter.AddUpdateHandler(UpdateIndexType);

      // The index field is an integer field. IdFieldName validation reuses this FieldType when it
      // reserves the index field name.
      var indexFieldNameParameter = new FieldParameter(Name, ParameterNames.IndexFieldName, ParameterType.Required, ParameterDirection.Input)
      {
        FieldType = FieldType.Integer
      };
      indexFieldNameParameter.AddHostParameter(inputDataSourceParameter);

      // geometry:
      var zCompareParameter = new EnumValueParameter<ZMComparison>(Name, ParameterNames.CompareZ, ParameterType.Required, ParameterDirection.Input, null);
      // Z comparison depends on the input and the compared fields because UpdateGeometryOptions
      // enables it only for Z-aware input with a geometry field selected.
      zCompareParameter.AddHostParameter(inputDataSourceParameter);
      zCompareParameter.AddHostParameter(compareFieldsParameter);
      zCompareParameter.AddUpdateHandler(UpdateGeometryOptions);

      // M comparison has no hosts or handler of its own. Its Enabled flag is set from
      // UpdateGeometryOptions.
      var mCompareParameter = new EnumValueParameter<ZMComparison>(Name, ParameterNames.CompareM, ParameterType.Required, ParameterDirection.Input, null);

      var xyToleranceParameter = new LinearUnitParameter(Name, ParameterNames.XYTolerance, ParameterType.Required, ParameterDirection.Input);
      xyToleranceParameter.AddHostParameter(inputDataSourceParameter);
      xyToleranceParameter.AddHostParameter(compareFieldsParameter);
      xyToleranceParameter.AddUpdateHandler(UpdateXYTolerance);

      // Z tolerance is also hosted by the Z comparison, so UpdateZTolerance runs again when
      // comparison is switched on or off or becomes disabled.
      var zToleranceParameter = new DoubleValueParameter(Name, ParameterNames.ZTolerance, ParameterType.Required, ParameterDirection.Input);
      zToleranceParameter.AddHostParameter(inputDataSourceParameter);
      zToleranceParameter.AddHostParameter(compareFieldsParameter);
      zToleranceParameter.AddHostParameter(zCompareParameter);
      zToleranceParameter.AddUpdateHandler(UpdateZTolerance);

      // The index field and the removal choice are hosts because IdFieldName validation reserves
      // the index field name while duplicates are kept.
      var idFieldNameParameter = new FieldParameter(Name, ParameterNames.IdFieldName, ParameterType.Required, ParameterDirection.Input);
      idFieldNameParameter.AddHostParameter(inputDataSourceParameter);
      idFieldNameParameter.AddHostParameter(outputDatasetParameter);
      idFieldNameParameter.AddHostParameter(indexFieldNameParameter);
      idFieldNameParameter.AddHostParameter(removeDuplicatesParameter);
      idFieldNameParameter.AddUpdateHandler(UpdateIdFieldName);

      // These links come after the ID field is built. Changing the removal choice triggers
      // UpdateOptionsPageParameters through this parameter.
      indexFieldNameParameter.AddHostParameter(removeDuplicatesParameter);
      indexFieldNameParameter.AddUpdateHandler(UpdateOptionsPageParameters);

      var groups = new NamedItemCollection();
      groups.Add(inputDataSourceParameter);
      groups.Add(outputDatasetParameter);
      groups.Add(compareFieldsParameter);
      groups.Add(sortFieldsParameter);
      groups.Add(removeDuplicatesParameter);
      groups.Add(outputRecordsParameter);
      groups.Add(indexTypeParameter);
      groups.Add(indexFieldNameParameter);
      groups.Add(zCompareParameter);
      groups.Add(mCompareParameter);
      groups.Add(xyToleranceParameter);
      groups.Add(zToleranceParameter);
      groups.Add(idFieldNameParameter);
      return groups;
    }


    public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
    {
      var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputDataset];
      var inputDataSource = inputDataSourceParameter.FirstEntry;
      // The selection flag is used twice: it is passed on as UseInputSelection and to the input
      // row count statistic.
      var useInputSelection = await inputDataSourceParameter.HasSelection.GetValueAsync();

      var outputDatasetParameter = (DatasetParameter)Parameters[ParameterNames.OutputDataset];
      var outputPath = outputDatasetParameter.ValueAsText;
      var outputDatabase = outputDatasetParameter.WorkspaceName;
      string outputSchema = outputDatasetParameter.DatasetFolder;

      // ArcGIS Pro data access has to run on QueuedTask's worker thread, so the statistics that
      // read the input and output datasets run inside it.
      await QueuedTask.Run(() =>
      {
        ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
        ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useInputSelection);
        ParameterStatistics.SetOutputDatastoreType(outputDatasetParameter, Name);
      });

      var idFieldNameParameter = (FieldParameter)Parameters[ParameterNames.IdFieldName];
      var idFieldName = idFieldNameParameter.Value;
      var addIdField = idFieldNameParameter.AddField;

      // May be null for non-feature input; the null check further down relies on that.
      var inputFeatureSource = inputDataSource.ToFeatureSource();
      DataSource inputRowSource = null;
      // Feature inputs feed rows through the feature source so geometry comes with them. Any other
      // input uses its generic row source.
      if (inputDataSource is FeatureSource2 || inputDataSource is FeatureClassDataSource)
      {
        inputRowSource = inputFeatureSource;
      }
      else
      {
        inputRowSource = inputDataSource.ToSource();
      }

      // get hasM/hasZ/geometryType:
      bool? hasM = null, hasZ = null;
      // hasM, hasZ and geometryType stay null for table input and are passed on as null to both
      // the parameters and the task.
      ArcGIS.Core.Geometry.GeometryType? geometryType = null;
      if (inputFeatureSource != null)
      {
        await QueuedTask.Run(() =>
        {
          hasM = inputFeatureSource.HasMeasures();
          hasZ = inputFeatureSource.GetHasZ();
          geometryType = inputFeatureSource.GetGeometryType();
        });
      }

      var findDuplicatesParameters = new CreateFeatureClassParameters();
      findDuplicatesParameters.InputRowSource = inputRowSource;
      findDuplicatesParameters.UseInputSelection = useInputSelection;
      findDuplicatesParameters.OutputDataset = outputPath;
      findDuplicatesParameters.OutputDatabase = outputDatabase;
      findDuplicatesParameters.OutputSchema = outputSchema;
      findDuplicatesParameters.SelectedFieldsNames = CompareFieldsParameter.SelectedFields.Select(f => f.Name).ToArray();
      // Each enum choice becomes a boolean here. REMOVE turns on removal, and DUPLICATES restricts
      // the output to duplicate records.
      findDuplicatesParameters.RemoveDuplicates = RemoveDuplicatesParameter.Value == ActionType.REMOVE;
      findDuplicatesParameters.OutputOnlyDuplicates = OutputRecordsParameter.Value == OutputRecordsOption.DUPLICATES;
      // Only GROUPS_INDEXES adds an index. UpdateIndexType forces that value whenever
      // duplicates-only output is chosen.
      findDuplicatesParameters.AddIndex = IndexTypeParameter.Value == GroupingIndexType.GROUPS_INDEXES;
      findDuplicatesParameters.IndexFieldName = IndexFieldNameParameter.Value;
      // Both the add flag and a non-blank name are needed. For example, AddField true with the
      // name "  " gives false, although the name is still passed on below.
      findDuplicatesParameters.AddIdField = addIdField && !string.IsNullOrWhiteSpace(idFieldName);
      findDuplicatesParameters.IdFieldName = idFieldName;
      findDuplicatesParameters.HasZ = hasZ;
      findDuplicatesParameters.HasM = hasM;
      findDuplicatesParameters.CompareZ = ZCompareParameter.Value == ZMComparison.COMPARE;
      findDuplicatesParameters.CompareM = MCompareParameter.Value == ZMComparison.COMPARE;
      findDuplicatesParameters.XYTolerance = XYToleranceParameter.Value;
      findDuplicatesParameters.XYToleranceUnits = XYToleranceParameter.SelectedUnits;
      findDuplicatesParameters.ZTolerance = ZToleranceParameter.Value;

      // Each entry pairs a field with a nullable order. A missing order becomes
      // default(SortOrder), and a null list stays null. The Select is lazy and is only enumerated
      // inside SortOptions.Apply.
      var sortFieldValues = SortFieldsParameter.FieldValues;
      var selectedSortFieldsNames = sortFieldValues == null
        ? null
        : sortFieldValues.Select(f => new KeyValuePair<string, SortOrder>(f.Item1.Name, f.Item2.GetValueOrDefault()));

      await QueuedTask.Run(() =>
      {
        // Sort options are resolved against the input rows on the worker thread, with no spatial
        // ordering.
        findDuplicatesParameters.SortOptions.Apply(inputRowSource, selectedSortFieldsNames, SpatialSortOrder.NONE);
      });

      // update statistics:
      StatisticsManager.SetValue(Name, StatisticsPropertyType.FieldsToCompareCount, CompareFieldsParameter.SelectedFields.Count());

      var sortFields = SortFieldsParameter.SelectedFields;
      // With no sort fields selected, the count is recorded as 0.
      StatisticsManager.SetValue(Name, StatisticsPropertyType.SortFieldsCount, sortFields == null ? 0 : sortFields.Count());

      StatisticsManager.SetValue(Name, StatisticsPropertyType.RemoveDuplicates, RemoveDuplicatesParameter.Value == ActionType.REMOVE);
      StatisticsManager.SetValue(Name, StatisticsPropertyType.OutputOnlyDuplicates, OutputRecordsParameter.Value == OutputRecordsOption.DUPLICATES);
      ParameterStatistics.SetEnumValue(IndexTypeParameter, Name, StatisticsPropertyType.IndexType);
      StatisticsManager.SetValue(Name, StatisticsPropertyType.CompareZ, ZCompareParameter.Value == ZMComparison.COMPARE);
      StatisticsManager.SetValue(Name, StatisticsPropertyType.CompareM, MCompareParameter.Value == ZMComparison.COMPARE);
      var xyTolerance = XYToleranceParameter.Value;
      // A null tolerance is recorded as 0. The same applies to the Z tolerance below.
      ParameterStatistics.SetValuePosition(Name, xyTolerance.GetValueOrDefault(), 0d, StatisticsPropertyType.XYTolerance);
      StatisticsManager.SetValue(Name, StatisticsPropertyType.XYToleranceUnits, XYToleranceParameter.SelectedUnits);
      var zTolerance = ZToleranceParameter.Value;
      ParameterStatistics.SetValuePosition(Name, zTolerance.GetValueOrDefault(), 0d, StatisticsPropertyType.ZTolerance);
      StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, IdFieldNameParameter.AddField);

      // geometryType is null for table input. HasM and HasZ are set on the task as well as in the
      // parameters, and trackCancel may be null.
      var action = new CreateFeatureClassTask(geometryType, findDuplicatesParameters);
      action.HasM = hasM;
      action.HasZ = hasZ;
      await action.Run(trackCancel);
    }


    /// <summary>
    /// Checks one parameter per call by its key and adds errors to the given log, which it returns
    /// unchanged for keys not listed.
    /// </summary>
    protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
    {
      switch (param.Name)
      {
        case ParameterNames.InputDataset:
          {
            // If the selection does not expose fields, nothing is reported here.
            var fieldSource = ((IDataSourceCollection2)param).Selected as IFieldSource;
            if (fieldSource == null)
              break;

            // Input that yields no table is rejected, and the remaining checks are skipped.
            if (fieldSource.ToSource()?.GetTable() == null)
            {
              result.AddError(Strings.FindDuplicatesInputMustBeTableErrorMessage, ErrorSeverity.High);
              break;
            }

            var fields = fieldSource.Fields;
            // A null or empty field list is an error, since there would be nothing to compare.
            if (fields == null || fields.Length == 0)
            {
              result.AddError(Strings.FindDuplicatesNoFieldsErrorMessage, ErrorSeverity.High);
              break;
            }

            // Raster-backed sources are rejected even when they expose fields.
            if (fieldSource is RasterSource || fieldSource is RasterDataSource)
              result.AddError(Strings.FindDuplicatesInputCannotBeRFcubeOrMosaicDatasetErrorMessage, ErrorSeverity.High);
            break;
          }

        case ParameterNames.OutputDataset:
          // The output location must be compatible with the input source, as judged by
          // LayerSourceHelpers.
          if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[ParameterNames.InputDataset], param))
            result.AddError(Strings.FindDuplicatesInvalidOutputErrorMessage, ErrorSeverity.High);
          break;

        case ParameterNames.IdFieldName:
          {
            var inputParameter = (IDataSourceCollection2)Parameters[ParameterNames.InputDataset];
            var outputParameter = (IDatasetSource)Parameters[ParameterNames.OutputDataset];
            var indexFieldParameter = (FieldParameter)Parameters[ParameterNames.IndexFieldName];

            // While duplicates are kept and an index field is named, that name is passed as
            // reserved so the ID field cannot take it. Otherwise null is passed and nothing is
            // reserved.
            var reservedFields = RemoveDuplicatesParameter.Value == ActionType.DO_NOT_REMOVE && !indexFieldParameter.IsEmpty2
              ? new FieldDescriptor[] { new FieldDescriptor { Name = indexFieldParameter.Value, Type = indexFieldParameter.FieldType } }
              : null;

            ParameterValidator.ValidateFeatureFields(result, (FieldParameter)param, inputParameter, outputParameter, reservedFields, true);
            break;
          }

        case ParameterNames.IndexFieldName:
          {
            // Returns without checks when the removal choice holds the enum's zero value or no
            // index field name is given.
            if (RemoveDuplicatesParameter.Value == 0 || IndexFieldNameParameter.IsEmpty2)
              break;

            var inputParameter = (IDataSourceCollection2)Parameters[ParameterNames.InputDataset];
            var outputParameter = (IDatasetSource)Parameters[ParameterNames.OutputDataset];
            var indexFieldParameter = (FieldParameter)Parameters[ParameterNames.IndexFieldName];
            var idFieldParameter = (FieldParameter)Parameters[ParameterNames.IdFieldName];

            // The ID field name is reserved as an integer field only when it is set to be added
            // and is not empty.
            var reservedFields = idFieldParameter.AddField && !idFieldParameter.IsEmpty2
              ? new FieldDescriptor[] { new FieldDescriptor { Name = idFieldParameter.Value, Type = FieldType.Integer } }
              : null;

            ParameterValidator.ValidateFeatureFields(result, indexFieldParameter, inputParameter, outputParameter, reservedFields, true);
            break;
          }

        case ParameterNames.XYTolerance:
        case ParameterNames.ZTolerance:
          {
            // Tolerances are checked only for geometry sources. For table input both keys pass
            // without checks.
            var geometrySource = ((SourceItemList)Parameters[ParameterNames.InputDataset]).FirstEntry as IGeometryDataSource;
            if (geometrySource == null)
              break;

            var hasZ = geometrySource.HasZ;
            // Z tolerance is checked only for Z-aware input. On other input a Z key also fails the
            // else-if below, so any value passes. For example, -0.5 on Z input is an error, while
            // 0 is accepted.
            if (param.Name == ParameterNames.ZTolerance && hasZ)
            {
              var zTolerance = ((DoubleValueParameter)param).Value;
              if (zTolerance.HasValue && zTolerance.Value < 0d)
                result.AddError(Strings.FindDuplicatesNegativeToleranceErrorMessage, ErrorSeverity.High);
            }
            else if (param.Name == ParameterNames.XYTolerance)
            {
              var xyTolerance = ((LinearUnitParameter)param).Value;
              if (xyTolerance.HasValue && xyTolerance.Value < 0d)
                result.AddError(Strings.FindDuplicatesNegativeToleranceErrorMessage, ErrorSeverity.High);
            }
            break;
          }
      }

      return result;
    }


    /// <summary>
    /// Marks the output as having geometry when there is no input yet or the input is spatial, so
    /// only plain tables produce an output without geometry. It then hands the output off to
    /// LayerSourceHelpers.DispatchAsync.
    /// </summary>
    private Task UpdateOutputDataset()
    {
      var inputDataSourceParameter = (SourceItemList)Parameters[ParameterNames.InputDataset];
      var outputParameter = (DatasetParameter)Parameters[ParameterNames.OutputDataset];

      var inputDataSource = inputDataSourceParameter.FirstEntry;
      outputParameter.HasGeometry = inputDataSource == null || inputDataSource is IGeometryDataSource || inputDataSource is FeatureSource2;

      return LayerSourceHelpers.DispatchAsync(Name, outputParameter, inputDataSourceParameter, false, false);
    }


    private async Task UpdateIdFieldName()
    {
      await Task.CompletedTask;
    }


    /// <summary>
    /// With duplicates-only output, this buffers the current index type, narrows the choices to
    /// GROUPS_INDEXES and selects it, because duplicates-only output always gets group indexes.
    /// Otherwise it restores every GroupingIndexType value and the buffered choice.
    /// </summary>
    private async Task UpdateIndexType()
    {
      await Task.CompletedTask;

      if (OutputRecordsParameter.Value == OutputRecordsOption.DUPLICATES)
      {
        IndexTypeBufferedValue = IndexTypeParameter.Value;
        IndexTypeParameter.SetValues(new[] { GroupingIndexType.GROUPS_INDEXES }, GroupingIndexType.DISTINCTS_AND_OTHERS);
        IndexTypeParameter.Value = GroupingIndexType.GROUPS_INDEXES;
        return;
      }

      IndexTypeParameter.SetValues(Enum.GetValues(typeof(GroupingIndexType)).Cast<GroupingIndexType>().ToArray(), GroupingIndexType.DISTINCTS_AND_OTHERS);
      IndexTypeParameter.Value = IndexTypeBufferedValue;
    }


    /// <summary>
    /// With no input, every geometry option is enabled. Otherwise an option is enabled only when a
    /// geometry field is among the compared fields and the input supports it. Z tolerance is not
    /// touched here but in UpdateZTolerance.
    /// </summary>
    private async Task UpdateGeometryOptions()
    {
      await Task.CompletedTask;

      var inputDataSourceParameter = (SourceItemList)Parameters[ParameterNames.InputDataset];
      if (inputDataSourceParameter.IsEmpty2)
      {
        ZCompareParameter.Enabled = true;
        MCompareParameter.Enabled = true;
        XYToleranceParameter.IsEnabled = true;
        ZToleranceParameter.Enabled = true;
        return;
      }

      var hasGeometryField = CompareFieldsParameter.SelectedFields.Any(f => f.FieldType == FieldType.Geometry);
      // hasZ and hasM are read only inside the branch below, so both stay false without a selected
      // geometry field. M comparison is therefore disabled in that case too.
      var hasZ = false;
      var hasM = false;

      if (hasGeometryField)
      {
        var geometrySource = inputDataSourceParameter.FirstEntry as IGeometryDataSource;
        if (geometrySource != null)
        {
          hasZ = geometrySource.HasZ;
          hasM = geometrySource.HasM;
        }
      }

      // The plain & evaluates both sides; since hasZ can only be true when hasGeometryField is,
      // the result equals hasZ.
      ZCompareParameter.Enabled = hasZ & hasGeometryField;
      MCompareParameter.Enabled = hasM;
      XYToleranceParameter.IsEnabled = hasGeometryField;
    }


    private Task UpdateXYTolerance()
    {
      // Takes the spatial reference of the first input entry when it is spatial and converts it
      // through SpatialReferenceProxy.GetOrigin. For non-spatial input it is null, and the
      // tolerance keeps its current settings.
      var spatialReference = (((SourceItemList)Parameters[ParameterNames.InputDataset]).FirstEntry as ISpatialDataSource)?.SpatialReference is Objects.Geometry.ISpatialReference inputSpatialReference ? Objects.Geometry.SpatialReferenceProxy.GetOrigin(inputSpatialReference) : null;
      if (spatialReference != null)
        XYToleranceParameter.ApplySpatialReference(spatialReference);

      return Task.CompletedTask;
    }


    /// <summary>
    /// Task.Yield makes the rest run asynchronously. Z tolerance is enabled only while Z comparison
    /// is both enabled and set to COMPARE, so it follows the state UpdateGeometryOptions leaves.
    /// </summary>
    private async Task UpdateZTolerance()
    {
      await Task.Yield();

      ZToleranceParameter.Enabled = ZCompareParameter.Enabled && ZCompareParameter.Value == ZMComparison.COMPARE;
    }


    /// <summary>
    /// The index field, index type and output-record options apply only when duplicates are kept,
    /// so choosing removal disables all three.
    /// </summary>
    private async Task UpdateOptionsPageParameters()
    {
      await Task.Yield();

      var isEnabled = RemoveDuplicatesParameter.Value == ActionType.DO_NOT_REMOVE;
      IndexFieldNameParameter.Enabled = isEnabled;
      IndexTypeParameter.Enabled = isEnabled;
      OutputRecordsParameter.Enabled = isEnabled;
    }


    /// <summary>
    /// Runs the base save first, then copies the index field, ID field and output-records values
    /// into the customizable properties.
    /// </summary>
    public override void SaveParametersState()
    {
      base.SaveParametersState();

      IndexField = IndexFieldNameParameter.Value;

      if (IdField == null)
        IdField = new IdField();
      IdField.Add = IdFieldNameParameter.AddField;
      IdField.FieldName = IdFieldNameParameter.Value;

      OutputRecordsOption = OutputRecordsParameter.Value;
    }


    /// <summary>
    /// Runs the base load first, then pushes the stored values back into their parameters. It
    /// dereferences IdField, so that property must be non-null here.
    /// </summary>
    public override void LoadParametersState()
    {
      base.LoadParametersState();

      IndexFieldNameParameter.Value = IndexField;
      IdFieldNameParameter.AddField = IdField.Add;
      IdFieldNameParameter.Value = IdField.FieldName;
      OutputRecordsParameter.Value = OutputRecordsOption;
    }

  }
}
