/*
 * Folds usage-statistics values into aggregated results, kept separately for each tool and
 * property, and exports them per tool split into command, UI and executor groups. A static table
 * maps each property type to a factory that builds its aggregation rules; field initializers
 * supply the category tables and the static constructor turns them, plus several helper calls,
 * into factories. Aggregate parses the value's property name, finds or creates the rules for that
 * tool and property, and applies the value. GetData later reads every tool's rules and sorts their
 * outputs into groups by the group type of each property. An instance keeps its state across
 * calls, so all values must be aggregated before GetData reflects them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Core.Statistics;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Tools.Statistics;

using Resources = SoldeVik.TelroDor.Tools.Properties.Resources;

/// <summary>
/// Each instance owns its own rule objects, so two holders aggregate independently; only the
/// factory tables are shared statically.
/// </summary>
public sealed class AggregationHolder
{
    /// <summary>
    /// Display aliases passed to every boolean property's rules, keyed by the text that
    /// bool.ToString produces for true and false.
    /// </summary>
    private static readonly Dictionary<string, string> _boolValuesAliases = new()
    {
        { "True", Resources.Icon_Ok },
        { "False", Resources.Icon_Not_Ok }
    };

    /// <summary>
    /// Boolean properties whose values are counted per distinct value; a null name makes the static
    /// constructor fall back to the enum member's own name.
    /// </summary>
    private static readonly Dictionary<StatisticsPropertyType, string> BoolProperties = new()
    {
        { StatisticsPropertyType.BehaviorAddOutputToMap, Resources.Stats_AddOutputToMap },
        { StatisticsPropertyType.BehaviorGenerateLogFile, Resources.Stats_GenerateLogFile },
        { StatisticsPropertyType.BehaviorOverwriteExistingOutputDataset, Resources.Stats_OverwriteExistingOutputDataset },
        { StatisticsPropertyType.BehaviorSendStatistics, Resources.Stats_SendStatistics },
        { StatisticsPropertyType.BehaviorShowLeftPanel, Resources.Stats_ShowLeftPanel },
        { StatisticsPropertyType.CreateOutputLayer, Resources.Stats_CreateOutputLayer },
        { StatisticsPropertyType.KeepAdditionalAttributes, Resources.Stats_KeepAdditionalAttributes },
        { StatisticsPropertyType.VisiblePlacemarksOnly, null},
        { StatisticsPropertyType.SplitByFolders, null},
        { StatisticsPropertyType.KeepZ, null },
        { StatisticsPropertyType.UseExtent, Resources.Stats_UseExtent },
        { StatisticsPropertyType.Extrude, null },
        { StatisticsPropertyType.ShowLocation, null },
        { StatisticsPropertyType.SortByName, null },
        { StatisticsPropertyType.UseDisplayExpression, null },
        { StatisticsPropertyType.GisItemsOnly, null},
        { StatisticsPropertyType.OpenOutputFolder, null }
    };

    /// <summary>
    /// Properties with a fixed set of values, counted per distinct value without aliases; a null
    /// entry again means the enum member name is used as the output name.
    /// </summary>
    private static readonly Dictionary<StatisticsPropertyType, string> EnumProperties = new()
    {
        { StatisticsPropertyType.BehaviorColorSchemeValue, Resources.Stats_ColorScheme },
        { StatisticsPropertyType.BehaviorOpenOutputFolderValue, Resources.Stats_OpenOutputFolder },
        { StatisticsPropertyType.OpenFrom, null },
        { StatisticsPropertyType.RunResult, null },
        { StatisticsPropertyType.PointLocation, null },
        { StatisticsPropertyType.AngularUnitsFormat, null },
        { StatisticsPropertyType.MeasurementType, null },
        { StatisticsPropertyType.PointType, null },
        { StatisticsPropertyType.PointDirection, null },
        { StatisticsPropertyType.SplitAdjacentPolylinesMethod, null },
        { StatisticsPropertyType.Buffer, null },
        { StatisticsPropertyType.SplitMethod, null },
        { StatisticsPropertyType.OutputFileExtension, null },
        { StatisticsPropertyType.SpatialSortOrder, null },
        { StatisticsPropertyType.MaximumDeviation, null },
        { StatisticsPropertyType.IndexType, null },
        { StatisticsPropertyType.AllowHoles, null },
        { StatisticsPropertyType.Method, null },
        { StatisticsPropertyType.DistanceUnits, null },
        { StatisticsPropertyType.ExtentChangedBy, Resources.Stats_ExtentChangedBy },
        { StatisticsPropertyType.Labeling, null },
        { StatisticsPropertyType.LabelPointsLocation, null },
        { StatisticsPropertyType.Folders, null },
        { StatisticsPropertyType.Boundaries, null },
        { StatisticsPropertyType.Altitude, null },
        { StatisticsPropertyType.AltitudeMode, null },
        { StatisticsPropertyType.AltitudeUnits, null },
        { StatisticsPropertyType.Time, null },
        { StatisticsPropertyType.RasterFormat, null },
        { StatisticsPropertyType.XYTolerance, null },
        { StatisticsPropertyType.ZTolerance, null },
        { StatisticsPropertyType.IdentifyType, null },
        { StatisticsPropertyType.Layout, null },
        { StatisticsPropertyType.AttributeFilter, null },
        { StatisticsPropertyType.LocationUnit, null },
        { StatisticsPropertyType.ViewStyle, null },
        { StatisticsPropertyType.FilterByContentType, null },
        { StatisticsPropertyType.Sorting, null },
        { StatisticsPropertyType.DropFrom, null },
        { StatisticsPropertyType.UpdateDomainValuesType, null },
        { StatisticsPropertyType.ImportDomainType, null },
        { StatisticsPropertyType.ShapeFactor, null },
        { StatisticsPropertyType.SliverModification, null },
        { StatisticsPropertyType.ShapeFactorMaxValue, null },
        { StatisticsPropertyType.SliverMaxArea, null },
        { StatisticsPropertyType.FieldsWithDomains, null },
        { StatisticsPropertyType.OutputType, null },
        { StatisticsPropertyType.OutputGpxFeatureType, null },
        { StatisticsPropertyType.IDWMethod, null },
        { StatisticsPropertyType.DatasourceChangedBy, null },
        { StatisticsPropertyType.HoleMaxArea, null },
        { StatisticsPropertyType.MeasurementSpatialReferenceType, null },
        { StatisticsPropertyType.ZFactor, null },
        { StatisticsPropertyType.Radius, null },
        { StatisticsPropertyType.FeaturesMaxCount, null },
        { StatisticsPropertyType.CandidateDataGeometryType, null },
        { StatisticsPropertyType.CentroidLocation, null },
        { StatisticsPropertyType.SamplingType, null },
        { StatisticsPropertyType.PointsNumberSource, null },
        { StatisticsPropertyType.PointsNumberType, null },
        { StatisticsPropertyType.MinDistanceSource, null },
        { StatisticsPropertyType.CloseLine, null },
        { StatisticsPropertyType.CellShape, null },
        { StatisticsPropertyType.HexagonParameter, null },
        { StatisticsPropertyType.HexagonUnits, null },
        { StatisticsPropertyType.UsedCellAngle, null },
        { StatisticsPropertyType.FishnetGeometryType, null },
        { StatisticsPropertyType.UsedRotationAngle, null },
        { StatisticsPropertyType.RowsParameter, null },
        { StatisticsPropertyType.ColumnsParameter, null },
        { StatisticsPropertyType.RowsHeightUnits, null },
        { StatisticsPropertyType.ColumnsWidthUnits, null },
        { StatisticsPropertyType.RowIndexType, null },
        { StatisticsPropertyType.ColumnIndexType, null },
        { StatisticsPropertyType.PostfixType, null },
        { StatisticsPropertyType.NotificationSource, Resources.Stats_NotificationSource },
        { StatisticsPropertyType.NotificationSoundType, Resources.Stats_NotificationSound }
    };

    /// <summary>
    /// Count-like properties that get a minimum, maximum and total output each, with the suffixes
    /// added in the static constructor.
    /// </summary>
    private static readonly Dictionary<StatisticsPropertyType, string> CountProperties = new()
    {
        { StatisticsPropertyType.Attributes, null },
        { StatisticsPropertyType.DatasetsCount, Resources.Stats_DatasetsCount},
        { StatisticsPropertyType.FoldersCount, Resources.Stats_FoldersCount },
        { StatisticsPropertyType.ProjectsCount, Resources.Stats_ProjectsCount }
    };

    /// <summary>
    /// Factories rather than rule instances, because Aggregate calls a factory once per tool and
    /// property so each tool gets fresh aggregator state. Each StatisticsPropertyRule pairs an
    /// output name with one aggregator, so OpenTime yields three outputs (average, max and min),
    /// while RasterWidth yields only max and min.
    /// </summary>
    private static readonly Dictionary<StatisticsPropertyType, Func<IStatisticsPropertyRules>> RulesCreators = new()
    {
        [StatisticsPropertyType.BehaviorUiScaleFactorValue] = () => new MultiplePropertyRules(
            new StatisticsPropertyRule(Resources.Stats_UiScaleFactor, new LastAggregator())),
        [StatisticsPropertyType.OpenTime] = () => new MultiplePropertyRules(
            new StatisticsPropertyRule(Resources.Stats_OpenTime, new AverageAggregator()),
            new StatisticsPropertyRule(Resources.Stats_MaxOpenTime, new MaxAggregator(false)),
            new StatisticsPropertyRule(Resources.Stats_MinOpenTime, new MinAggregator())),
        [StatisticsPropertyType.OutputSpatialReferenceSource] = () => new CountPropertyValuesRules(Resources.Stats_OutputSpatialReferenceSource, null),
        [StatisticsPropertyType.OutputSpatialReferenceChangedBy] = () => new CountPropertyValuesRules(Resources.Stats_OutputSpatialReferenceChangedBy, null),
        [StatisticsPropertyType.IdentifyTime] = () => new MultiplePropertyRules(
            new StatisticsPropertyRule(Resources.Stats_IdentifyTime, new AverageAggregator()),
            new StatisticsPropertyRule(Resources.Stats_MaxIdentifyTime, new MaxAggregator(false)),
            new StatisticsPropertyRule(Resources.Stats_MinIdentifyTime, new MinAggregator())),
        [StatisticsPropertyType.IdentifyCount] = () => new MultiplePropertyRules(
            new StatisticsPropertyRule(Resources.Stats_IdentifyCount, new SumAggregator()),
            new StatisticsPropertyRule(Resources.Stats_MaxIdentifyCount, new MaxAggregator(false)),
            new StatisticsPropertyRule(Resources.Stats_MinIdentifyCount, new MinAggregator())),
        [StatisticsPropertyType.ProcessTime] = () => new MultiplePropertyRules(
            new StatisticsPropertyRule(Resources.Stats_ProcessTime, new AverageAggregator()),
            new StatisticsPropertyRule(Resources.Stats_MaxProcessTime, new MaxAggregator(false)),
            new StatisticsPropertyRule(Resources.Stats_MinProcessTime, new MinAggregator())),
        [StatisticsPropertyType.NumberOfFields] = () => new MultiplePropertyRules(
            new StatisticsPropertyRule(Resources.Stats_NumberOfFields, new AverageAggregator()),
            new StatisticsPropertyRule(Resources.Stats_MaxNumberOfFields, new MaxAggregator(false)),
            new StatisticsPropertyRule(Resources.Stats_MinNumberOfFields, new MinAggregator())),
        [StatisticsPropertyType.RasterWidth] = () => new MultiplePropertyRules(
            new StatisticsPropertyRule(Resources.Stats_MaxRasterWidth, new MaxAggregator(true)),
            new StatisticsPropertyRule(Resources.Stats_MinRasterWidth, new MinAggregator())),
        [StatisticsPropertyType.RasterHeight] = () => new MultiplePropertyRules(
            new StatisticsPropertyRule(Resources.Stats_MaxRasterHeight, new MaxAggregator(true)),
            new StatisticsPropertyRule(Resources.Stats_MinRasterHeight, new MinAggregator()))
    };

    /// <summary>
    /// Runs after all static field initializers above, so the category tables are already filled
    /// when the loops below read them.
    /// </summary>
    static AggregationHolder()
    {
        // Each call registers four factories for one data role: its count plus its type, DBMS type
        // and path-changed properties, all named from the one resource prefix.
        AddInputDataRulesCreators(RulesCreators, Resources.Stats_InputDataChangedBy,
            StatisticsPropertyType.InputDataCount, StatisticsPropertyType.InputDataType, StatisticsPropertyType.InputDataDBMSType, StatisticsPropertyType.InputDataPathChangedBy);
        AddInputDataRulesCreators(RulesCreators, Resources.Stats_OverlayDataChangedBy,
            StatisticsPropertyType.OverlayDataCount, StatisticsPropertyType.OverlayDataType, StatisticsPropertyType.OverlayDataDBMSType, StatisticsPropertyType.OverlayDataPathChangedBy);
        AddInputDataRulesCreators(RulesCreators, Resources.Stats_SplitDataChangedBy,
            StatisticsPropertyType.SplitDataCount, StatisticsPropertyType.SplitDataType, StatisticsPropertyType.SplitDataDBMSType, StatisticsPropertyType.SplitDataPathChangedBy);
        AddInputDataRulesCreators(RulesCreators, Resources.Stats_LabelDataChangedBy,
            StatisticsPropertyType.LabelDataCount, StatisticsPropertyType.LabelDataType, StatisticsPropertyType.LabelDataDBMSType, StatisticsPropertyType.LabelDataPathChangedBy);
        AddInputDataRulesCreators(RulesCreators, Resources.Stats_RastersChangedBy,
            StatisticsPropertyType.InputRastersCount, StatisticsPropertyType.InputRasterDataType, StatisticsPropertyType.InputRasterDataDBMSType, StatisticsPropertyType.InputRasterChangedBy);
        AddInputDataRulesCreators(RulesCreators, Resources.Stats_MaskDataChangedBy,
            StatisticsPropertyType.MaskDataCount, StatisticsPropertyType.MaskDataType, StatisticsPropertyType.MaskDataDBMSType, StatisticsPropertyType.MaskDataPathChangedBy);
        AddInputDataRulesCreators(RulesCreators, Resources.Stats_CandidateDataChangedBy,
            StatisticsPropertyType.CandidateDataCount, StatisticsPropertyType.CandidateDataType, StatisticsPropertyType.CandidateDataDBMSType, StatisticsPropertyType.CandidateDataPathChangedBy);
        AddInputDataRulesCreators(RulesCreators, Resources.Stats_ReferenceDataChangedBy,
            StatisticsPropertyType.ReferenceDataCount, StatisticsPropertyType.ReferenceDataType, StatisticsPropertyType.ReferenceDataDBMSType, StatisticsPropertyType.ReferenceDataPathChangedBy);
        AddInputDataRulesCreators(RulesCreators, Resources.Stats_ExcludingDataChangedBy,
            StatisticsPropertyType.ExcludingDataCount, StatisticsPropertyType.ExcludingDataType, StatisticsPropertyType.ExcludingDataDBMSType, StatisticsPropertyType.ExcludingDataPathChangedBy);
        AddInputDataRulesCreators(RulesCreators, Resources.Stats_BaselineDataChangedBy,
            StatisticsPropertyType.BaselineDataCount, StatisticsPropertyType.BaselineDataType, StatisticsPropertyType.BaselineDataDBMSType, StatisticsPropertyType.BaselineDataPathChangedBy);
        // Output data has no count property, so only the three type, DBMS and path factories are
        // added here.
        AddDataRulesCreators(RulesCreators, Resources.Stats_OutputDataChangedBy,
            StatisticsPropertyType.OutputDataType, StatisticsPropertyType.OutputDataDBMSType, StatisticsPropertyType.OutputDataPathChangedBy);
        // These calls use Dictionary.Add, so each property may be registered by the helpers only
        // once; a second Add with the same key throws and fails the type initializer.
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_GroupByFieldsChangedBy, StatisticsPropertyType.GroupByFieldsChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_OrderByFieldsChangedBy, StatisticsPropertyType.OrderByFieldsChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_FieldsToExportChangedBy, StatisticsPropertyType.FieldsToExportChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_InputFieldsChangedBy, StatisticsPropertyType.InputFieldsChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_OverlayFieldsChangedBy, StatisticsPropertyType.OverlayFieldsChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_ZoneIdFieldsChangedBy, StatisticsPropertyType.ZoneIdFieldsChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_NumberFieldChangedBy, StatisticsPropertyType.NumberFieldChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_MinDistanceFieldChangedBy, StatisticsPropertyType.MinDistanceFieldChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_BufferFieldsChangedBy, StatisticsPropertyType.BufferFieldsChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_HeightFieldsChangedBy, StatisticsPropertyType.HeightFieldsChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_WeightByFieldChangedBy, StatisticsPropertyType.WeightByFieldChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_FieldsToCompareChangedBy, StatisticsPropertyType.FieldsToCompareChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_FieldsToSortChangedBy, StatisticsPropertyType.FieldsToSortChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_SortFieldsChangedBy, StatisticsPropertyType.SortFieldsChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_LabelByFieldChangedBy, StatisticsPropertyType.LabelByFieldChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_ClassByFieldChangedBy, StatisticsPropertyType.ClassByFieldChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_AltitudeFieldChangedBy, StatisticsPropertyType.AltitudeFieldChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_StartTimeFieldChangedBy, StatisticsPropertyType.StartTimeFieldChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_EndTimeFieldChangedBy, StatisticsPropertyType.EndTimeFieldChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_ValueFieldChangedBy, StatisticsPropertyType.ValueFieldChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_CodeFieldChangedBy, StatisticsPropertyType.CodeFieldChangedBy);
        AddFieldsRulesCreators(RulesCreators, Resources.Stats_DescriptionFieldChangedBy, StatisticsPropertyType.DescriptionFieldChangedBy);
        // Unit properties are counted per distinct value under a name taken as-is, with no suffix.
        AddUnitsRulesCreators(RulesCreators, Resources.Stats_BufferUnits, StatisticsPropertyType.BufferUnits);
        AddUnitsRulesCreators(RulesCreators, Resources.Stats_ToleranceUnits, StatisticsPropertyType.ToleranceUnits);
        AddUnitsRulesCreators(RulesCreators, Resources.Stats_OutputUnits, StatisticsPropertyType.OutputUnits);
        AddUnitsRulesCreators(RulesCreators, Resources.Stats_XYToleranceUnits, StatisticsPropertyType.XYToleranceUnits);
        AddUnitsRulesCreators(RulesCreators, Resources.Stats_HoleMaxAreaUnits, StatisticsPropertyType.HoleMaxAreaUnits);
        AddUnitsRulesCreators(RulesCreators, Resources.Stats_RadiusUnits, StatisticsPropertyType.RadiusUnits);
        AddUnitsRulesCreators(RulesCreators, Resources.Stats_SliverMaxAreaUnits, StatisticsPropertyType.SliverMaxAreaUnits);
        AddUnitsRulesCreators(RulesCreators, Resources.Stats_HexagonUnits, StatisticsPropertyType.HexagonUnits);
        AddUnitsRulesCreators(RulesCreators, Resources.Stats_RowsHeightUnits, StatisticsPropertyType.RowsHeightUnits);
        AddUnitsRulesCreators(RulesCreators, Resources.Stats_ColumnsWidthUnits, StatisticsPropertyType.ColumnsWidthUnits);
        AddUnitsRulesCreators(RulesCreators, Resources.Stats_MinDistanceConstantUnits, StatisticsPropertyType.MinDistanceConstantUnits);
        AddUnitsRulesCreators(RulesCreators, Resources.Stats_MinDistanceFromFieldUnits, StatisticsPropertyType.MinDistanceFromFieldUnits);
        // With no dictionary given, names and property types are derived from every member of
        // CoordinateParameter.
        AddParametersRulesCreators<CoordinateParameter>(RulesCreators);
        // Explicit target names for the geometry parameters; each name is joined with resource
        // suffixes to find the property types to register.
        AddParametersRulesCreators(RulesCreators, new Dictionary<GeometryParameter, ParameterProperties>()
        {
            { GeometryParameter.End, new ParameterProperties(Resources.Stats_XYZInput) },
            { GeometryParameter.Start, new ParameterProperties(Resources.Stats_XYZInput) },
            { GeometryParameter.Output, new ParameterProperties(Resources.Stats_XYZOutput) },
            { GeometryParameter.Center, new ParameterProperties(Resources.Stats_XYZInput) },
            { GeometryParameter.Point, new ParameterProperties(Resources.Stats_XYZPoint) },
        });
        // The three loops assign through the indexer instead of Add, so they replace any creator
        // already registered for the same key; for example HexagonUnits, RowsHeightUnits and
        // ColumnsWidthUnits were added by AddUnitsRulesCreators above and are replaced here by the
        // enum-table version.
        foreach (KeyValuePair<StatisticsPropertyType, string> prop in BoolProperties)
        {
            // Declared inside the loop body, so each lambda captures its own name; for
            // VisiblePlacemarksOnly, whose table value is null, the name becomes
            // "VisiblePlacemarksOnly".
            string propertyName = prop.Value ?? prop.Key.ToString();
            RulesCreators[prop.Key] = () => new CountPropertyValuesRules(propertyName, _boolValuesAliases);
        }
        // Same pattern as the boolean loop, but with no aliases for the counted values.
        foreach (KeyValuePair<StatisticsPropertyType, string> prop in EnumProperties)
        {
            string propertyName = prop.Value ?? prop.Key.ToString();
            RulesCreators[prop.Key] = () => new CountPropertyValuesRules(propertyName, null);
        }
        // Builds three outputs from one name by appending the min, max and total suffixes; for
        // Attributes, whose table value is null, every output starts with "Attributes".
        foreach (KeyValuePair<StatisticsPropertyType, string> prop in CountProperties)
        {
            string propertyName = prop.Value ?? prop.Key.ToString();
            RulesCreators[prop.Key] = () => new MultiplePropertyRules(
                new StatisticsPropertyRule(propertyName + Resources.Stats_MinCountSuffix, new MinAggregator()),
                new StatisticsPropertyRule(propertyName + Resources.Stats_MaxCountSuffix, new MaxAggregator(false)),
                new StatisticsPropertyRule(propertyName + Resources.Stats_TotalCountSuffix, new SumAggregator()));
        }
    }

    /// <summary>
    /// Outer key is the tool name, inner key the property type; entries are created lazily by
    /// Aggregate and read by GetData.
    /// </summary>
    private readonly Dictionary<string, Dictionary<StatisticsPropertyType, IStatisticsPropertyRules>> _rules = [];

    // The coordinate sources of the XYZ tool whose statistics the records name above; no other file of the part holds them.
    private enum GeometryParameter { End, Start, Output, Center, Point }

    /// <summary>
    /// The count property gets a maximum and a total output; the remaining three properties are
    /// delegated so that output data, which has no count, can reuse the same helper.
    /// </summary>
    private static void AddInputDataRulesCreators(Dictionary<StatisticsPropertyType, Func<IStatisticsPropertyRules>> rulesCreators, string propertyName,
        StatisticsPropertyType count, StatisticsPropertyType type, StatisticsPropertyType dbmsType, StatisticsPropertyType pathChangedBy)
    {
        // The lambda captures propertyName, so the name is only combined with the suffix when a
        // tool first reports this property.
        rulesCreators.Add(count, () => new MultiplePropertyRules(
            new StatisticsPropertyRule(propertyName + Resources.Stats_MaxInputCountSuffix, new MaxAggregator(false)),
            new StatisticsPropertyRule(propertyName + Resources.Stats_TotalInputCountSuffix, new SumAggregator())));
        AddDataRulesCreators(rulesCreators, propertyName, type, dbmsType, pathChangedBy);
    }
    
    /// <summary>
    /// Registers the three per-value counters for one data role; names are the shared prefix plus a
    /// fixed suffix per property.
    /// </summary>
    private static void AddDataRulesCreators(Dictionary<StatisticsPropertyType, Func<IStatisticsPropertyRules>> rulesCreators, string propertyName,
        StatisticsPropertyType type, StatisticsPropertyType dbmsType, StatisticsPropertyType pathChangedBy)
    {
        rulesCreators.Add(type, () => new CountPropertyValuesRules(propertyName + Resources.Stats_DataTypeSuffix, null));
        rulesCreators.Add(dbmsType, () => new CountPropertyValuesRules(propertyName + Resources.Stats_DataDbmsTypeSuffix, null));
        rulesCreators.Add(pathChangedBy, () => new CountPropertyValuesRules(propertyName + Resources.Stats_DataPathChangedBySuffix, null));
    }

    /// <summary>
    /// One per-value counter for a field-selection property, named with the shared fields-changed
    /// suffix.
    /// </summary>
    private static void AddFieldsRulesCreators(Dictionary<StatisticsPropertyType, Func<IStatisticsPropertyRules>> rulesCreators, string propertyName, StatisticsPropertyType changedBy)
    {
        rulesCreators.Add(changedBy, () => new CountPropertyValuesRules(propertyName + Resources.Stats_FieldsChangedBySuffix, null));
    }

    /// <summary>
    /// One per-value counter whose output name is the given resource without any suffix.
    /// </summary>
    private static void AddUnitsRulesCreators(Dictionary<StatisticsPropertyType, Func<IStatisticsPropertyRules>> rulesCreators, string propertyName, StatisticsPropertyType property)
    {
        rulesCreators.Add(property, () => new CountPropertyValuesRules(propertyName, null));
    }

    /// <summary>
    /// For each parameter, registers a counter for which parameter was selected and one for
    /// field-name changes. The struct constraint does not restrict TEnum to enums; GetEnumValues
    /// throws for a non-enum type.
    /// </summary>
    private static void AddParametersRulesCreators<TEnum>(Dictionary<StatisticsPropertyType, Func<IStatisticsPropertyRules>> rulesCreators,
        IDictionary<TEnum, ParameterProperties> parametersProperties = null)
        where TEnum : struct
    {
        // A null dictionary means the parameter list and names come entirely from the enum
        // members.
        if (parametersProperties == null)
        {
            // Each member's name becomes its target name and no explicit property is set, so both
            // property types below are derived by name.
            parametersProperties = typeof(TEnum).GetEnumValues().Cast<TEnum>().ToDictionary(v => v, v => new ParameterProperties(v.ToString()));
        }
        foreach (KeyValuePair<TEnum, ParameterProperties> parameterProperties in parametersProperties)
        {
            // Copied to a local so the lambdas below capture the string instead of the loop's
            // key/value pair.
            string targetName = parameterProperties.Value.TargetName;
            // An explicitly set property wins; otherwise the type is found by parsing the target
            // name plus a resource suffix, and Enum.Parse throws when no member has that name,
            // which fails the type initializer.
            StatisticsPropertyType? property = parameterProperties.Value.SelectedProperty ?? Enum.Parse<StatisticsPropertyType>(targetName + Resources.Stats_ParametersGroupType);
            // These calls use Add as well, so two parameters that resolve to the same property
            // type would throw.
            rulesCreators.Add(property.Value, () => new CountPropertyValuesRules(targetName + Resources.Stats_ParameterSelectedSuffix));
            // Resolved the same way as the selected property, with its own suffix.
            StatisticsPropertyType? fieldNameChangedProperty = parameterProperties.Value.FieldNameChangedProperty ?? Enum.Parse<StatisticsPropertyType>(targetName + Resources.Stats_ParameterFieldChanged);
            rulesCreators.Add(fieldNameChangedProperty.Value, () => new CountPropertyValuesRules(targetName + Resources.Stats_ParameterFieldNameChangedSuffix));
        }
    }

    /// <summary>
    /// Naming data for one parameter; the two optional properties let a caller bypass the
    /// name-based lookup in AddParametersRulesCreators.
    /// </summary>
    private sealed class ParameterProperties(string targetName)
    {
        public string TargetName { get; set; } = targetName;

        /// <summary>
        /// When null, the property type is derived from TargetName plus a suffix.
        /// </summary>
        public StatisticsPropertyType? SelectedProperty { get; set; }

        public StatisticsPropertyType? FieldNameChangedProperty { get; set; }
    }

    /// <summary>
    /// Routes one reported value to the rules of its tool and property, creating them on first use;
    /// failures inside are logged and swallowed, so a bad value never stops aggregation of later
    /// ones.
    /// </summary>
    public void Aggregate(IStatisticsValue value)
    {
        // Thrown before the try block, so a null argument reaches the caller instead of being
        // logged.
        if (value == null) throw new ArgumentNullException(nameof(value));
        try
        {
            // PropertyName must match a StatisticsPropertyType member; an unknown name throws here
            // and ends up in the log below.
            StatisticsPropertyType property = Enum.Parse<StatisticsPropertyType>(value.PropertyName);
            object propertyValue = value.Value;
            string toolName = value.ToolName;
            // A null tool name makes TryGetValue throw ArgumentNullException, which is logged like
            // any other failure.
            if (!_rules.TryGetValue(toolName, out Dictionary<StatisticsPropertyType, IStatisticsPropertyRules> toolRules))
            {
                // The assignment inside the call stores the new dictionary in toolRules so the
                // lookup below works on the first value for a tool.
                _rules.Add(toolName, toolRules = []);
            }
            // Rules are built once per tool and property; later values for the same pair reach the
            // same rule objects, which is what lets them accumulate.
            if (!toolRules.TryGetValue(property, out IStatisticsPropertyRules rules))
            {
                // Any property without a registered factory falls back to a direct-sum rule for
                // that property type.
                if (!RulesCreators.TryGetValue(property, out Func<IStatisticsPropertyRules> creator))
                {
                    creator = () => new DirectSumPropertyRules(property);
                }
                // Whatever the factory returns is stored, including null, so the lookup above
                // succeeds on later calls and no factory runs twice for a pair.
                toolRules.Add(property, rules = creator());
            }
            // A null rule object skips the value without an error.
            rules?.Apply(propertyValue);
        }
        catch (Exception ex)
        {
            // Logs the exception together with a fixed message instead of rethrowing.
            SingletonHolder0384.LogError(ex, Resources.Aggregation_Failed);
        }
    }

    /// <summary>
    /// Builds a fresh result each call, one ToolStatistics per tool that has reported at least one
    /// value; the rules themselves keep their state.
    /// </summary>
    public StatisticsPropertiesDictionary<string, object> GetData()
    {
        StatisticsPropertiesDictionary<string, object> source = new();
        foreach (KeyValuePair<string, Dictionary<StatisticsPropertyType, IStatisticsPropertyRules>> rules in _rules)
        {
            Dictionary<StatisticsPropertyType, IStatisticsPropertyRules> toolRules = rules.Value;
            // Each group is filtered from the same tool rules, so a property appears in exactly
            // the group its type reports.
            source.Add(rules.Key, new ToolStatistics
            {
                Command = GetGroupData(toolRules, StatisticsPropertiesGroupType.Command),
                UI = GetGroupData(toolRules, StatisticsPropertiesGroupType.UI),
                Executor = GetGroupData(toolRules, StatisticsPropertiesGroupType.Executor)
            });
        }
        return source;
    }

    /// <summary>
    /// Returns the outputs of all rules whose property belongs to the given group, or null when
    /// there are none.
    /// </summary>
    private static StatisticsPropertiesDictionary<string, object> GetGroupData(Dictionary<StatisticsPropertyType, IStatisticsPropertyRules> componentRules,
        StatisticsPropertiesGroupType groupType)
    {
        StatisticsPropertiesDictionary<string, object> data = new();
        // GetGroupType decides the group for each property type; rules of properties from other
        // groups are skipped here and picked up by another call.
        foreach (KeyValuePair<StatisticsPropertyType, IStatisticsPropertyRules> rules in componentRules.Where(r => r.Key.GetGroupType() == groupType))
        {
            // One rule object may yield several entries, such as the average, max and min of a
            // timing property; all are merged flat into the group.
            foreach (KeyValuePair<string, object> item in rules.Value.GetData())
            {
                data.Add(item.Key, item.Value);
            }
        }
        // An empty group becomes null instead of an empty dictionary, so a tool with no UI values,
        // for example, gets a null UI group.
        return data.Count > 0 ? data : null;
    }
}
