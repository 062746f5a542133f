/*
 * Gathers the settings for a tool that takes an input table or feature class, a subset of its
 * fields, and a choice of statistics and field properties, and hands them to FieldSchemaBuilder as
 * output column definitions. ConstructParameters builds five parameters from two static tables,
 * which give each statistic or property its default column name and column type. Validation checks
 * that the input has non-raster fields and that the output is compatible with the input. It also
 * keeps statistic column names apart from property column names. Execute records usage statistics,
 * turns the chosen options into FieldDefinition maps and starts the builder. SaveParametersState
 * and LoadParametersState copy choices and column names to and from the nested config objects
 * exposed as customizable properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.Core.Data.Fields;

using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Fields;
using SoldeVik.TelroDor.UI.Dialogs;


namespace SoldeVik.TelroDor.Tools.TableStatistics
{
    /// <summary>
    /// Registered as a hidden customizable component, so the config properties below can be
    /// persisted and restored through the customization system instead of being shown as ordinary
    /// settings.
    /// </summary>
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class TableStatisticsTool : ToolBase
    {
        /// <summary>
        /// One config object per statistic and per field property. SaveParametersState fills them
        /// from the current parameters and LoadParametersState pushes them back, so adding a
        /// statistic means adding a property here and a matching block in both methods.
        /// </summary>
        [CustomizableProperty(null)]
        public FirstConfig First { get; set; }
        [CustomizableProperty(null)]
        public LastConfig Last { get; set; }
        [CustomizableProperty(null)]
        public NullsConfig Nulls { get; set; }
        [CustomizableProperty(null)]
        public MinConfig Min { get; set; }
        [CustomizableProperty(null)]
        public MaxConfig Max { get; set; }
        [CustomizableProperty(null)]
        public RangeConfig Range { get; set; }
        [CustomizableProperty(null)]
        public SumConfig Sum { get; set; }
        [CustomizableProperty(null)]
        public AverageConfig Average { get; set; }
        [CustomizableProperty(null)]
        public StDevConfig StDev { get; set; }
        [CustomizableProperty(null)]
        public CountConfig Count { get; set; }
        [CustomizableProperty(null)]
        public VarianceConfig Variance { get; set; }
        [CustomizableProperty(null)]
        public DuplicatesConfig Duplicates { get; set; }
        /// <summary>
        /// The field-property configs carry a Property suffix, so they read differently from the
        /// statistic configs above. Each one maps to one FieldProperties key other than NAME.
        /// </summary>
        [CustomizableProperty(null)]
        public AliasConfig AliasProperty { get; set; }
        [CustomizableProperty(null)]
        public TypeConfig TypeProperty { get; set; }
        [CustomizableProperty(null)]
        public LengthConfig LengthProperty { get; set; }
        [CustomizableProperty(null)]
        public PrecisionConfig PrecisionProperty { get; set; }
        [CustomizableProperty(null)]
        public ScaleConfig ScaleProperty { get; set; }
        [CustomizableProperty(null)]
        public DefaultConfig DefaultProperty { get; set; }
        [CustomizableProperty(null)]
        public EditableConfig EditableProperty { get; set; }
        [CustomizableProperty(null)]
        public RequiredConfig RequiredProperty { get; set; }
        [CustomizableProperty(null)]
        public NullableConfig NullableProperty { get; set; }

        /// <summary>
        /// Default output column names. They seed both lookup tables below and the
        /// CustomizableProperty defaults of the nested config classes, so changing one constant
        /// moves both.
        /// </summary>
        private const string FirstDefaultFieldName = "First_Val";
        private const string LastDefaultFieldName = "Last_Val";
        private const string NullsDefaultFieldName = "Null_Val";
        private const string MinDefaultFieldName = "Min_Val";
        private const string MaxDefaultFieldName = "Max_Val";
        private const string RangeDefaultFieldName = "Range_Val";
        private const string SumDefaultFieldName = "Sum_Val";
        private const string AverageDefaultFieldName = "Avg_Val";
        private const string StDevDefaultFieldName = "StDev_Val";
        private const string CountDefaultFieldName = "Count_Val";
        private const string VarianceDefaultFieldName = "Var_Val";
        private const string DuplicatesDefaultFieldName = "Dups_Val";
        /// <summary>
        /// NameDefaultFieldName is not referenced by either table or by any config. Execute takes
        /// the NAME column from Strings.Fld_Name instead.
        /// </summary>
        private const string NameDefaultFieldName = "Fld_Name";
        private const string AliasDefaultFieldName = "Fld_Alias";
        private const string TypeDefaultFieldName = "Fld_Type";
        private const string LengthDefaultFieldName = "Fld_Length";
        private const string PrecisionDefaultFieldName = "Fld_Prec";
        private const string ScaleDefaultFieldName = "Fld_Scale";
        private const string DefaultDefaultFieldName = "Fld_Def";
        private const string EditableDefaultFieldName = "Fld_Edit";
        private const string RequiredDefaultFieldName = "Fld_Req";
        private const string NullableDefaultFieldName = "Fld_Null";

        /// <summary>
        /// Per-statistic settings: the default column name, the column type used when Execute
        /// builds FieldDefinitions, and the two StatisticsPropertyType keys that
        /// ParameterStatistics.SetSelectedParameters receives with the table. FIRST, LAST, MIN, MAX
        /// and DUPLICATES produce String columns, NULLS and COUNT produce Integer columns, and the
        /// rest produce Double columns. The key set also becomes the list of choices offered by the
        /// statistics parameter.
        /// </summary>
        private static readonly Dictionary<FieldStatistics, StatisticsFieldSettings> StatisticsParametersProperties = new Dictionary<FieldStatistics, StatisticsFieldSettings>
        {
            { FieldStatistics.FIRST, new StatisticsFieldSettings
            {
                DefaultFieldName = FirstDefaultFieldName,
                FieldType = FieldType.String,
                FirstStatisticsType = StatisticsPropertyType.FirstSelected,
                SecondStatisticsType = StatisticsPropertyType.FirstFieldNameChanged
            }},
            { FieldStatistics.LAST, new StatisticsFieldSettings
            {
                DefaultFieldName = LastDefaultFieldName,
                FieldType = FieldType.String,
                FirstStatisticsType = StatisticsPropertyType.LastSelected,
                SecondStatisticsType = StatisticsPropertyType.LastFieldNameChanged
            }},
            { FieldStatistics.NULLS, new StatisticsFieldSettings
            {
                DefaultFieldName = NullsDefaultFieldName,
                FieldType = FieldType.Integer,
                FirstStatisticsType = StatisticsPropertyType.NullsSelected,
                SecondStatisticsType = StatisticsPropertyType.NullsFieldNameChanged
            }},
            { FieldStatistics.MIN, new StatisticsFieldSettings
            {
                DefaultFieldName = MinDefaultFieldName,
                FieldType = FieldType.String,
                FirstStatisticsType = StatisticsPropertyType.MinSelected,
                SecondStatisticsType = StatisticsPropertyType.MinFieldNameChanged
            }},
            { FieldStatistics.MAX, new StatisticsFieldSettings
            {
                DefaultFieldName = MaxDefaultFieldName,
                FieldType = FieldType.String,
                FirstStatisticsType = StatisticsPropertyType.MaxSelected,
                SecondStatisticsType = StatisticsPropertyType.MaxFieldNameChanged
            }},
            { FieldStatistics.RANGE, new StatisticsFieldSettings
            {
                DefaultFieldName = RangeDefaultFieldName,
                FieldType = FieldType.Double,
                FirstStatisticsType = StatisticsPropertyType.RangeSelected,
                SecondStatisticsType = StatisticsPropertyType.RangeFieldNameChanged
            }},
            { FieldStatistics.SUM, new StatisticsFieldSettings
            {
                DefaultFieldName = SumDefaultFieldName,
                FieldType = FieldType.Double,
                FirstStatisticsType = StatisticsPropertyType.SumSelected,
                SecondStatisticsType = StatisticsPropertyType.SumSelected
            }},
            { FieldStatistics.AVERAGE, new StatisticsFieldSettings
            {
                DefaultFieldName = AverageDefaultFieldName,
                FieldType = FieldType.Double,
                FirstStatisticsType = StatisticsPropertyType.AvgSelected,
                SecondStatisticsType = StatisticsPropertyType.AvgFieldNameChanged
            }},
            { FieldStatistics.STDEV, new StatisticsFieldSettings
            {
                DefaultFieldName = StDevDefaultFieldName,
                FieldType = FieldType.Double,
                FirstStatisticsType = StatisticsPropertyType.StDevSelected,
                SecondStatisticsType = StatisticsPropertyType.StDevFieldNameChanged
            }},
            { FieldStatistics.COUNT, new StatisticsFieldSettings
            {
                DefaultFieldName = CountDefaultFieldName,
                FieldType = FieldType.Integer,
                FirstStatisticsType = StatisticsPropertyType.CountSelected,
                SecondStatisticsType = StatisticsPropertyType.CountFieldNameChanged
            }},
            { FieldStatistics.VARIANCE, new StatisticsFieldSettings
            {
                DefaultFieldName = VarianceDefaultFieldName,
                FieldType = FieldType.Double,
                FirstStatisticsType = StatisticsPropertyType.VarSelected,
                SecondStatisticsType = StatisticsPropertyType.VarFieldNameChanged
            }},
            { FieldStatistics.DUPLICATES, new StatisticsFieldSettings
            {
                DefaultFieldName = DuplicatesDefaultFieldName,
                FieldType = FieldType.String,
                FirstStatisticsType = StatisticsPropertyType.DupsSelected,
                SecondStatisticsType = StatisticsPropertyType.DupsFieldNameChanged
            }}
        };

        /// <summary>
        /// Per-property settings in the same shape as the statistics table. NAME has no entry, so
        /// it is never offered as a choice; Execute adds it to every output unconditionally.
        /// </summary>
        private static readonly Dictionary<FieldProperties, StatisticsFieldSettings> PropertiesParametersProperties = new Dictionary<FieldProperties, StatisticsFieldSettings>
        {
            { FieldProperties.ALIAS, new StatisticsFieldSettings
            {
                DefaultFieldName = AliasDefaultFieldName,
                FieldType = FieldType.String,
                FirstStatisticsType = StatisticsPropertyType.AliasSelected,
                SecondStatisticsType = StatisticsPropertyType.AliasFieldNameChanged
            }},
            { FieldProperties.TYPE, new StatisticsFieldSettings
            {
                DefaultFieldName = TypeDefaultFieldName,
                FieldType = FieldType.String,
                FirstStatisticsType = StatisticsPropertyType.TypeSelected,
                SecondStatisticsType = StatisticsPropertyType.TypeFieldNameChanged
            }},
            { FieldProperties.LENGTH, new StatisticsFieldSettings
            {
                DefaultFieldName = LengthDefaultFieldName,
                FieldType = FieldType.Integer,
                FirstStatisticsType = StatisticsPropertyType.LengthSelected,
                SecondStatisticsType = StatisticsPropertyType.LengthFieldNameChanged
            }},
            { FieldProperties.PRECISION, new StatisticsFieldSettings
            {
                DefaultFieldName = PrecisionDefaultFieldName,
                FieldType = FieldType.Integer,
                FirstStatisticsType = StatisticsPropertyType.PrecisionSelected,
                SecondStatisticsType = StatisticsPropertyType.PrecisionFieldNameChanged
            }},
            { FieldProperties.SCALE, new StatisticsFieldSettings
            {
                DefaultFieldName = ScaleDefaultFieldName,
                FieldType = FieldType.Integer,
                FirstStatisticsType = StatisticsPropertyType.ScaleSelected,
                SecondStatisticsType = StatisticsPropertyType.ScaleFieldNameChanged
            }},
            { FieldProperties.DEFAULT, new StatisticsFieldSettings
            {
                DefaultFieldName = DefaultDefaultFieldName,
                FieldType = FieldType.String,
                FirstStatisticsType = StatisticsPropertyType.DefaultSelected,
                SecondStatisticsType = StatisticsPropertyType.DefaultFieldNameChanged
            }},
            { FieldProperties.EDITABLE, new StatisticsFieldSettings
            {
                DefaultFieldName = EditableDefaultFieldName,
                FieldType = FieldType.String,
                FirstStatisticsType = StatisticsPropertyType.EditableSelected,
                SecondStatisticsType = StatisticsPropertyType.EditableFieldNameChanged
            }},
            { FieldProperties.REQUIRED, new StatisticsFieldSettings
            {
                DefaultFieldName = RequiredDefaultFieldName,
                FieldType = FieldType.String,
                FirstStatisticsType = StatisticsPropertyType.RequiredSelected,
                SecondStatisticsType = StatisticsPropertyType.RequiredFieldNameChanged
            }},
            { FieldProperties.NULLABLE, new StatisticsFieldSettings
            {
                DefaultFieldName = NullableDefaultFieldName,
                FieldType = FieldType.String,
                FirstStatisticsType = StatisticsPropertyType.NullableSelected,
                SecondStatisticsType = StatisticsPropertyType.NullableFieldNameChanged
            }}
        };

        /// <summary>
        /// Builds the parameter set and the dependencies between its members. The output parameter
        /// depends on the input, the field list on the input, and both choice parameters on the
        /// output. Items are added in display order.
        /// </summary>
        public override IParameterCollection ConstructParameters()
        {
            var datasetOptions = new DatasetOptions();
            // The flags are combined, so both feature classes and plain tables are accepted as
            // input.
            datasetOptions.DatasetType = XtDatasetType.FeatureClass | XtDatasetType.Table;
            var inTableParameter = new SourceItemList(
                Name,
                Strings.InputDataSourceParameterName,
                datasetOptions,
                ParameterType.Required,
                false);

            // The output's update handler runs the input/output compatibility check whenever the
            // output changes.
            var outTableParameter = new OutputFileParameter2(Name, Strings.OutputDataSourceParameterName, ParameterType.Required);
            outTableParameter.AddHostParameter(inTableParameter);
            outTableParameter.AddUpdateHandler(UpdateOutputDataset);

            var outFieldTypeParameter = new FieldListParameter(Name, Strings.OutputFieldTypeParameterName, ParameterType.Required);
            // Every FieldType except Raster is allowed as a filter, so raster fields cannot be
            // picked as inputs. This matches the raster check in ValidateParameterInternal.
            outFieldTypeParameter.AddFilters(EnumHelper.GetValues<FieldType>().Where(x => x != FieldType.Raster));
            outFieldTypeParameter.AddHostParameter(inTableParameter);

            // Turns each table row into a read-only description, taking the display name and
            // description from the enum value's metadata. For example, COUNT yields a description
            // whose DefaultFieldName is "Count_Val" and whose FieldType is Integer.
            var statisticsDescriptions = StatisticsParametersProperties.ToDictionary(x => x.Key, x => new ParameterDescription
            {
                DisplayName = ReflectionNameHelper.GetEnumDisplayName(x.Key),
                Description = ReflectionNameHelper.GetEnumDescription(x.Key),
                DefaultFieldName = x.Value.DefaultFieldName,
                FieldType = x.Value.FieldType,
                EditingTypes = XtParameterEditingType.Readonly
            });

            // The statistics parameter is Required, while the properties parameter below is
            // Optional, so a run must select at least the statistics choice set.
            var statisticsParameters = new EnumChoiceParameter<FieldStatistics>(Name, Strings.StatisticsParameterName, ParameterType.Required, statisticsDescriptions, null);
            // Values restricts the offered keys to those present in the table.
            statisticsParameters.Values = StatisticsParametersProperties.Keys.ToArray();
            statisticsParameters.AddHostParameter(outTableParameter);

            // Same projection as for statistics, applied to the properties table, which has no
            // NAME row.
            var propertiesDescriptions = PropertiesParametersProperties.ToDictionary(x => x.Key, x => new ParameterDescription
            {
                DisplayName = ReflectionNameHelper.GetEnumDisplayName(x.Key),
                Description = ReflectionNameHelper.GetEnumDescription(x.Key),
                DefaultFieldName = x.Value.DefaultFieldName,
                FieldType = x.Value.FieldType,
                EditingTypes = XtParameterEditingType.Readonly
            });

            var fieldProperties = new EnumChoiceParameter<FieldProperties>(Name, Strings.FieldPropertiesParameterName, ParameterType.Optional, propertiesDescriptions, null);
            fieldProperties.Values = PropertiesParametersProperties.Keys.ToArray();
            fieldProperties.AddHostParameter(outTableParameter);

            // Items are added by reference, so the collection holds the same parameter instances
            // that were wired together above.
            var parameters = new NamedItemCollection();
            parameters.Add(inTableParameter);
            parameters.Add(outTableParameter);
            parameters.Add(outFieldTypeParameter);
            parameters.Add(statisticsParameters);
            parameters.Add(fieldProperties);
            return parameters;
        }

        /// <summary>
        /// Passes the current input and output parameter values to the compatibility check and
        /// returns its task. The handler itself does not turn the outcome into an error;
        /// ValidateParameterInternal reports that separately.
        /// </summary>
        private Task UpdateOutputDataset()
        {
            var inDataSourceValue = Parameters[Strings.InputDataSourceParameterName];
            var outDataSourceValue = Parameters[Strings.OutputDataSourceParameterName];
            return LayerSourceHelpers.AreSourcesCompatibleAsync(inDataSourceValue, outDataSourceValue);
        }

        /// <summary>
        /// Reads the input, the output target and the selection flag. It records usage statistics,
        /// builds the output column maps, and then awaits FieldSchemaBuilder.InitializeAsync with
        /// the caller's cancel tracker. The messages and options arguments are not used here.
        /// </summary>
        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[Strings.InputDataSourceParameterName];
            // Awaited before any other work, so the same selection flag drives both the row-count
            // statistic and UseInputSelection.
            var useSelection = await inputDataSourceParameter.HasSelection.GetValueAsync();
            var outTableParameter = (OutputFileParameter2)parameters[Strings.OutputDataSourceParameterName];

            // TargetPath is the output location and DatasetName is the new table name. They become
            // OutputWorkspace and OutputName below.
            var outFieldName = outTableParameter.TargetPath;
            var outTableName = outTableParameter.DatasetName;

            // The ParameterStatistics calls run inside QueuedTask.Run, ArcGIS Pro's queued worker
            // thread, and are awaited before execution continues.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
                ParameterStatistics.SetOutputDatastoreType(outTableParameter, Name);
            });

            // A null field selection is recorded as a FieldsCount of 0 instead of failing on
            // Count().
            var fields = ((ISelectedFieldsParameter)parameters[Strings.OutputFieldTypeParameterName]).SelectedFields;
            StatisticsManager.SetValue(Name, StatisticsPropertyType.FieldsCount, fields != null ? fields.Count() : 0);

            var statisticsParameter = (IParameterSet<FieldStatistics>)parameters[Strings.StatisticsParameterName];
            // Maps each chosen statistic to a FieldDefinition of its chosen column name and the
            // table's column type. For example, COUNT -> "Count_Val" becomes an Integer column
            // named "Count_Val". A key missing from StatisticsParametersProperties would make the
            // indexer throw KeyNotFoundException.
            var outProperties =
                statisticsParameter.Lookup.ToDictionary(x => x.Key, 
                    x => new FieldDefinition(x.Value, StatisticsParametersProperties[x.Key].FieldType));
            ParameterStatistics.SetSelectedParameters<FieldStatistics>(statisticsParameter, Name, StatisticsParametersProperties);

            var propertiesParameter = (IParameterSet<FieldProperties>)parameters[Strings.FieldPropertiesParameterName];
            var outPropertyFields = propertiesParameter.Lookup;
            // NAME is seeded first with Strings.Fld_Name as a String column, so every output
            // carries a name column even when no optional property is chosen.
            var outPropertiesFields = new Dictionary<FieldProperties, FieldDefinition>
            {
                { FieldProperties.NAME, new FieldDefinition(Strings.Fld_Name, FieldType.String) }
            };

            // Appends each chosen property with its table column type. A chosen NAME key would
            // collide with the seeded entry and make Add throw, but NAME is not among the offered
            // Values.
            foreach (var item in outPropertyFields)
                outPropertiesFields.Add(item.Key, new FieldDefinition(item.Value, PropertiesParametersProperties[item.Key].FieldType));
            ParameterStatistics.SetSelectedParameters<FieldProperties>(propertiesParameter, Name, PropertiesParametersProperties);

            // Collects the source, the selection flag, the output location, the input fields and
            // both column maps into the options object consumed by the builder.
            var publisher = new FieldSchemaOptions
            {
                InputLayer = inputDataSourceParameter.FirstEntry.ToSource(),
                UseInputSelection = useSelection,
                OutputWorkspace = outFieldName,
                OutputName = outTableName,
                InputFields = fields,
                Statistics = outProperties,
                Properties = outPropertiesFields,
            };
            await new FieldSchemaBuilder(publisher).InitializeAsync(trackCancel);
        }

        /// <summary>
        /// Validates one parameter per call, picking the branch by parameter name. Names that match
        /// no branch return the incoming log unchanged.
        /// </summary>
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            var name = param.Name;
            if (name == Strings.InputDataSourceParameterName)
            {
                // With no field source selected yet, nothing is reported, so an empty input does
                // not raise an error while the form is being filled in.
                var fieldSource = ((IDataSourceCollection2)param).Selected as IFieldSource;
                if (fieldSource == null)
                    return result;
                // A source that cannot resolve to a table is reported once, and the field checks
                // are skipped.
                if (fieldSource.ToSource()?.GetTable() == null)
                {
                    result.AddError(Strings.ErrorInvalidInputTable, ErrorSeverity.High);
                    return result;
                }
                var fields = fieldSource.Fields;
                // Empty or missing fields give one error. Fields that are all Raster give a
                // different error. For example, a table whose only field is Raster reaches the
                // second branch.
                if (fields == null || fields.Length == 0)
                    result.AddError(Strings.ErrorInputTableHasNoFields, ErrorSeverity.High);
                else if (!fields.Any(f => f.FieldType != FieldType.Raster))
                    result.AddError(Strings.ErrorInputTableNoSupportedFields, ErrorSeverity.High);
            }
            else if (name == Strings.OutputDataSourceParameterName)
            {
                // Uses the same compatibility check as the output's update handler, but here a
                // false result becomes a High-severity error.
                if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(Parameters[Strings.InputDataSourceParameterName], param))
                    result.AddError(Strings.ErrorInvalidOutputTable, ErrorSeverity.High);
            }
            else if (name == Strings.StatisticsParameterName)
            {
                // Each choice parameter is validated against the column names of the other one, so
                // a statistic column cannot reuse a property column name and vice versa.
                return ValidateFieldParameter<FieldStatistics, FieldProperties>((IParameterSet<FieldStatistics>)param, Strings.FieldPropertiesParameterName);
            }
            else if (name == Strings.FieldPropertiesParameterName)
            {
                return ValidateFieldParameter<FieldProperties, FieldStatistics>((IParameterSet<FieldProperties>)param, Strings.StatisticsParameterName);
            }
            return result;
        }

        /// <summary>
        /// Validates the column names of one choice parameter against the output workspace's field
        /// rules, with CustomValidator adding the cross-parameter duplicate check. When the input
        /// or output is empty, or no profile is found for the output path, it returns a fresh log
        /// from CreateForTarget. That log is returned directly, without the entries in the log
        /// passed to ValidateParameterInternal.
        /// </summary>
        private IMessageLog ValidateFieldParameter<T, U>(IParameterSet<T> parametersParameter, string otherParamName)
            where T : struct, Enum
            where U : struct, Enum
        {
            if (((SourceItemList)Parameters[Strings.InputDataSourceParameterName]).IsEmpty2)
                return ValidationHelpers.CreateForTarget(parametersParameter);

            // The names in use are read from the other parameter's Lookup values, which hold the
            // column names chosen for it.
            var validator = new CustomValidator(new HashSet<string>(((IParameterSet<U>)Parameters[otherParamName]).Lookup.Values));

            var outTableParameter = (OutputFileParameter2)Parameters[Strings.OutputDataSourceParameterName];
            if (outTableParameter.IsEmpty2)
                return ValidationHelpers.CreateForTarget(parametersParameter);

            // The field-type profile comes from the output path, so name and type checks follow
            // the target workspace rather than the input.
            var fieldTypeProfile = FieldTypeProfile.ForWorkspace(outTableParameter.TargetPath);
            if (fieldTypeProfile == null)
                return ValidationHelpers.CreateForTarget(parametersParameter);

            // Runs the generic field-collection validation with Table as the dataset type and
            // passes the custom validator so its rule is applied to the results.
            return ParameterValidator.CreateFieldCollection<T>(parametersParameter, fieldTypeProfile, null, ValidationDatasetType.Table, validator);
        }

        /// <summary>
        /// Post-processing rule that marks a column as a duplicate when its name is already used by
        /// the other choice parameter.
        /// </summary>
        private class CustomValidator : IRuleValidator
        {
            /// <summary>
            /// Holds the other parameter's column names, compared with HashSet's default string
            /// comparer, which is case-sensitive.
            /// </summary>
            private readonly HashSet<string> _usedFieldNames;

            public CustomValidator(HashSet<string> usedFieldNames)
            {
                _usedFieldNames = usedFieldNames;
            }

            /// <summary>
            /// Mutates the supplied results in place and returns nothing. A name already in the set
            /// gets DuplicatedName and IsNew = true; other entries keep their existing state. For
            /// example, if the properties use "Fld_Alias" and a statistic is also named
            /// "Fld_Alias", that statistic entry is flagged.
            /// </summary>
            public void Validate(IReadOnlyList<FieldValidation> fieldValidationResults)
            {
                foreach (var item in fieldValidationResults)
                {
                    if (!_usedFieldNames.Contains(item.Field.Name))
                        continue;

                    item.Error = FieldValidationErrorType.DuplicatedName;
                    item.IsNew = true;
                }
            }
        }

        /// <summary>
        /// Each config pairs an Add flag, defaulting to false, with a column name that defaults to
        /// the matching constant. The same shape repeats for every statistic and property below.
        /// </summary>
        public sealed class FirstConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(FirstDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores whether LAST is chosen and its column name, defaulting to "Last_Val".
        /// </summary>
        public sealed class LastConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(LastDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the NULLS choice, whose column is Integer-typed according to the statistics
        /// table.
        /// </summary>
        public sealed class NullsConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(NullsDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the MIN choice and its column name.
        /// </summary>
        public sealed class MinConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(MinDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the MAX choice and its column name.
        /// </summary>
        public sealed class MaxConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(MaxDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the RANGE choice, a Double column according to the statistics table.
        /// </summary>
        public sealed class RangeConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(RangeDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the SUM choice and its column name.
        /// </summary>
        public sealed class SumConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(SumDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the AVERAGE choice, whose default column is "Avg_Val".
        /// </summary>
        public sealed class AverageConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(AverageDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the STDEV choice and its column name.
        /// </summary>
        public sealed class StDevConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(StDevDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the COUNT choice, an Integer column according to the statistics table.
        /// </summary>
        public sealed class CountConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(CountDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the VARIANCE choice, whose default column is "Var_Val".
        /// </summary>
        public sealed class VarianceConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(VarianceDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the DUPLICATES choice, a String column according to the statistics table.
        /// </summary>
        public sealed class DuplicatesConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(DuplicatesDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the ALIAS property choice and its column name.
        /// </summary>
        public sealed class AliasConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(AliasDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the TYPE property choice and its column name.
        /// </summary>
        public sealed class TypeConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(TypeDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the LENGTH property choice, an Integer column according to the properties table.
        /// </summary>
        public sealed class LengthConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(LengthDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the PRECISION property choice, also an Integer column.
        /// </summary>
        public sealed class PrecisionConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(PrecisionDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the SCALE property choice, also an Integer column.
        /// </summary>
        public sealed class ScaleConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(ScaleDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the DEFAULT property choice, whose default column is "Fld_Def".
        /// </summary>
        public sealed class DefaultConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(DefaultDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the EDITABLE property choice and its column name.
        /// </summary>
        public sealed class EditableConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(EditableDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the REQUIRED property choice and its column name.
        /// </summary>
        public sealed class RequiredConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(RequiredDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Stores the NULLABLE property choice and its column name.
        /// </summary>
        public sealed class NullableConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }
            [CustomizableProperty(NullableDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Copies the current choices into the config objects after the base state is saved. Each
        /// config is created on first use. Add records whether its key appears in DisplayNames, and
        /// FieldName is overwritten only when it does. For example, if DisplayNames holds COUNT
        /// -&gt; "MyCount" and no MIN, Count becomes {Add=true, FieldName="MyCount"} and Min gets
        /// Add=false with its previous FieldName kept.
        /// </summary>
        public override void SaveParametersState()
        {
            base.SaveParametersState();

            var statisticsValues = ((EnumChoiceParameter<FieldStatistics>)Parameters[Strings.StatisticsParameterName]).DisplayNames;
            // One out variable is reused by every lookup. It is read only right after a successful
            // TryGetValue, so a failed lookup's default value never reaches FieldName.
            string fieldName;

            if (Count == null)
                Count = new CountConfig();
            Count.Add = statisticsValues.TryGetValue(FieldStatistics.COUNT, out fieldName);
            if (Count.Add)
                Count.FieldName = fieldName;

            if (Min == null)
                Min = new MinConfig();
            Min.Add = statisticsValues.TryGetValue(FieldStatistics.MIN, out fieldName);
            if (Min.Add)
                Min.FieldName = fieldName;

            if (Max == null)
                Max = new MaxConfig();
            Max.Add = statisticsValues.TryGetValue(FieldStatistics.MAX, out fieldName);
            if (Max.Add)
                Max.FieldName = fieldName;

            if (Range == null)
                Range = new RangeConfig();
            Range.Add = statisticsValues.TryGetValue(FieldStatistics.RANGE, out fieldName);
            if (Range.Add)
                Range.FieldName = fieldName;

            if (Sum == null)
                Sum = new SumConfig();
            Sum.Add = statisticsValues.TryGetValue(FieldStatistics.SUM, out fieldName);
            if (Sum.Add)
                Sum.FieldName = fieldName;

            if (Average == null)
                Average = new AverageConfig();
            Average.Add = statisticsValues.TryGetValue(FieldStatistics.AVERAGE, out fieldName);
            if (Average.Add)
                Average.FieldName = fieldName;

            if (StDev == null)
                StDev = new StDevConfig();
            StDev.Add = statisticsValues.TryGetValue(FieldStatistics.STDEV, out fieldName);
            if (StDev.Add)
                StDev.FieldName = fieldName;

            if (Nulls == null)
                Nulls = new NullsConfig();
            Nulls.Add = statisticsValues.TryGetValue(FieldStatistics.NULLS, out fieldName);
            if (Nulls.Add)
                Nulls.FieldName = fieldName;

            if (Duplicates == null)
                Duplicates = new DuplicatesConfig();
            Duplicates.Add = statisticsValues.TryGetValue(FieldStatistics.DUPLICATES, out fieldName);
            if (Duplicates.Add)
                Duplicates.FieldName = fieldName;

            if (First == null)
                First = new FirstConfig();
            First.Add = statisticsValues.TryGetValue(FieldStatistics.FIRST, out fieldName);
            if (First.Add)
                First.FieldName = fieldName;

            if (Last == null)
                Last = new LastConfig();
            Last.Add = statisticsValues.TryGetValue(FieldStatistics.LAST, out fieldName);
            if (Last.Add)
                Last.FieldName = fieldName;

            if (Variance == null)
                Variance = new VarianceConfig();
            Variance.Add = statisticsValues.TryGetValue(FieldStatistics.VARIANCE, out fieldName);
            if (Variance.Add)
                Variance.FieldName = fieldName;

            // The properties pass follows the same pattern with the properties parameter's
            // DisplayNames. It does not touch NAME, which has no config.
            var propertiesValues = ((EnumChoiceParameter<FieldProperties>)Parameters[Strings.FieldPropertiesParameterName]).DisplayNames;

            if (AliasProperty == null)
                AliasProperty = new AliasConfig();
            AliasProperty.Add = propertiesValues.TryGetValue(FieldProperties.ALIAS, out fieldName);
            if (AliasProperty.Add)
                AliasProperty.FieldName = fieldName;

            if (TypeProperty == null)
                TypeProperty = new TypeConfig();
            TypeProperty.Add = propertiesValues.TryGetValue(FieldProperties.TYPE, out fieldName);
            if (TypeProperty.Add)
                TypeProperty.FieldName = fieldName;

            if (LengthProperty == null)
                LengthProperty = new LengthConfig();
            LengthProperty.Add = propertiesValues.TryGetValue(FieldProperties.LENGTH, out fieldName);
            if (LengthProperty.Add)
                LengthProperty.FieldName = fieldName;

            if (PrecisionProperty == null)
                PrecisionProperty = new PrecisionConfig();
            PrecisionProperty.Add = propertiesValues.TryGetValue(FieldProperties.PRECISION, out fieldName);
            if (PrecisionProperty.Add)
                PrecisionProperty.FieldName = fieldName;

            if (EditableProperty == null)
                EditableProperty = new EditableConfig();
            EditableProperty.Add = propertiesValues.TryGetValue(FieldProperties.EDITABLE, out fieldName);
            if (EditableProperty.Add)
                EditableProperty.FieldName = fieldName;

            if (NullableProperty == null)
                NullableProperty = new NullableConfig();
            NullableProperty.Add = propertiesValues.TryGetValue(FieldProperties.NULLABLE, out fieldName);
            if (NullableProperty.Add)
                NullableProperty.FieldName = fieldName;

            if (RequiredProperty == null)
                RequiredProperty = new RequiredConfig();
            RequiredProperty.Add = propertiesValues.TryGetValue(FieldProperties.REQUIRED, out fieldName);
            if (RequiredProperty.Add)
                RequiredProperty.FieldName = fieldName;

            if (DefaultProperty == null)
                DefaultProperty = new DefaultConfig();
            DefaultProperty.Add = propertiesValues.TryGetValue(FieldProperties.DEFAULT, out fieldName);
            if (DefaultProperty.Add)
                DefaultProperty.FieldName = fieldName;

            if (ScaleProperty == null)
                ScaleProperty = new ScaleConfig();
            ScaleProperty.Add = propertiesValues.TryGetValue(FieldProperties.SCALE, out fieldName);
            if (ScaleProperty.Add)
                ScaleProperty.FieldName = fieldName;
        }

        /// <summary>
        /// Restores both choice parameters from the config objects after the base state is loaded.
        /// It reads every config directly, so each one must already be assigned, as
        /// SaveParametersState or customization does. All column names are written back, and only
        /// keys whose Add is true are selected.
        /// </summary>
        public override void LoadParametersState()
        {
            base.LoadParametersState();

            var statisticsParameter = (EnumChoiceParameter<FieldStatistics>)Parameters[Strings.StatisticsParameterName];
            // The descriptions are updated in place, so the saved column names become the defaults
            // shown for each choice.
            var descriptions = statisticsParameter.Descriptions;

            // Covers every statistic key, so Lookup receives a name even for statistics that will
            // not be selected. That keeps a custom name across a deselect/reselect.
            var values = new Dictionary<FieldStatistics, string>
            {
                { FieldStatistics.COUNT, Count.FieldName },
                { FieldStatistics.MIN, Min.FieldName },
                { FieldStatistics.MAX, Max.FieldName },
                { FieldStatistics.AVERAGE, Average.FieldName },
                { FieldStatistics.RANGE, Range.FieldName },
                { FieldStatistics.STDEV, StDev.FieldName },
                { FieldStatistics.SUM, Sum.FieldName },
                { FieldStatistics.NULLS, Nulls.FieldName },
                { FieldStatistics.DUPLICATES, Duplicates.FieldName },
                { FieldStatistics.FIRST, First.FieldName },
                { FieldStatistics.LAST, Last.FieldName },
                { FieldStatistics.VARIANCE, Variance.FieldName }
            };

            // The descriptions indexer expects every key here to exist in Descriptions, which
            // ConstructParameters built from the same table.
            foreach (var item in values)
                descriptions[item.Key].DefaultFieldName = item.Value;
            ((IParameterSet<FieldStatistics>)statisticsParameter).Lookup = values;

            var values2 = new Dictionary<FieldStatistics, bool>
            {
                { FieldStatistics.COUNT, Count.Add },
                { FieldStatistics.MIN, Min.Add },
                { FieldStatistics.MAX, Max.Add },
                { FieldStatistics.AVERAGE, Average.Add },
                { FieldStatistics.RANGE, Range.Add },
                { FieldStatistics.STDEV, StDev.Add },
                { FieldStatistics.SUM, Sum.Add },
                { FieldStatistics.NULLS, Nulls.Add },
                { FieldStatistics.DUPLICATES, Duplicates.Add },
                { FieldStatistics.FIRST, First.Add },
                { FieldStatistics.LAST, Last.Add },
                { FieldStatistics.VARIANCE, Variance.Add }
            };

            // Keys is assigned a deferred LINQ query over values2. For example, with only
            // Count.Add and Sum.Add true it yields COUNT and SUM. values2 is not changed
            // afterwards, so the query's result stays fixed.
            statisticsParameter.Keys = values2.Where(x => x.Value).Select(x => x.Key);

            var fieldPropertiesParameter = (EnumChoiceParameter<FieldProperties>)Parameters[Strings.FieldPropertiesParameterName];
            var descriptions2 = fieldPropertiesParameter.Descriptions;

            // Same restore for the nine property keys. NAME is absent because it has no config and
            // is added only at execution.
            var values3 = new Dictionary<FieldProperties, string>
            {
                { FieldProperties.ALIAS, AliasProperty.FieldName },
                { FieldProperties.TYPE, TypeProperty.FieldName },
                { FieldProperties.LENGTH, LengthProperty.FieldName },
                { FieldProperties.PRECISION, PrecisionProperty.FieldName },
                { FieldProperties.EDITABLE, EditableProperty.FieldName },
                { FieldProperties.NULLABLE, NullableProperty.FieldName },
                { FieldProperties.REQUIRED, RequiredProperty.FieldName },
                { FieldProperties.DEFAULT, DefaultProperty.FieldName },
                { FieldProperties.SCALE, ScaleProperty.FieldName }
            };

            // Overwrites each property description's default column name with the saved one before
            // Lookup is replaced.
            foreach (var item in values3)
                descriptions2[item.Key].DefaultFieldName = item.Value;
            ((IParameterSet<FieldProperties>)fieldPropertiesParameter).Lookup = values3;

            var values4 = new Dictionary<FieldProperties, bool>
            {
                { FieldProperties.ALIAS, AliasProperty.Add },
                { FieldProperties.TYPE, TypeProperty.Add },
                { FieldProperties.LENGTH, LengthProperty.Add },
                { FieldProperties.PRECISION, PrecisionProperty.Add },
                { FieldProperties.EDITABLE, EditableProperty.Add },
                { FieldProperties.NULLABLE, NullableProperty.Add },
                { FieldProperties.REQUIRED, RequiredProperty.Add },
                { FieldProperties.DEFAULT, DefaultProperty.Add },
                { FieldProperties.SCALE, ScaleProperty.Add }
            };

            // Selects only the properties whose Add flag is true, using the same deferred query
            // pattern as the statistics.
            fieldPropertiesParameter.Keys = values4.Where(x => x.Value).Select(x => x.Key);
        }
    }
}
