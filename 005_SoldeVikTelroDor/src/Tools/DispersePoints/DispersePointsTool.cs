/*
 * Sets up a geoprocessing tool that reads a point feature class and writes a dispersed copy of its
 * points to a new point feature class, with an optional polyline output. ConstructParameters
 * builds the parameters and links them through host parameters and update handlers, and
 * ValidateParameterInternal checks each parameter by its name. Execute reads the values and
 * converts tolerance and radius into the input spatial reference's units. It records usage
 * statistics, fills a DispersePointsSettings object and hands it to DispersePointsTool2.
 * SaveParametersState and LoadParametersState copy parameter values to and from the customizable
 * properties declared near the end of the class.
 */
using System;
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
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.DispersePoints
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class DispersePointsTool : ToolBase
    {
        private const string FidDefaultFieldName = "ORIG_OID";
        private const string PointXDefaultFieldName = "ORIG_X";
        private const string PointYDefaultFieldName = "ORIG_Y";

        public override IParameterCollection ConstructParameters()
        {
            // Only point feature classes are accepted as input. Every other parameter that depends
            // on the input registers this one as a host parameter.
            var inputDataSourceParameter = new SourceItemList(this.DisplayName, ParameterNames.InputFeatures,
                new DatasetOptions
                {
                    DatasetType = XtDatasetType.FeatureClass,
                    GeometryTypes = new[] { GeometryType.Point }
                }, ParameterType.Required, false);

            // The output is a point feature class. Its update handler, UpdateOutputFeatureClass,
            // dispatches the input parameter to it whenever it is refreshed.
            var outputFeatureClassParameter = new OutputFeatureClassParameter(this.DisplayName, ParameterNames.OutputFeatures, ParameterType.Required);
            outputFeatureClassParameter.Geometry = GeometryType.Point;
            outputFeatureClassParameter.AddHostParameter(inputDataSourceParameter);
            outputFeatureClassParameter.AddUpdateHandler(this.UpdateOutputFeatureClass);

            // Tolerance starts at 0 and radius at 1. Validation requires tolerance >= 0, and a
            // radius that is > 0 and larger than the tolerance, so the defaults pass.
            var toleranceParameter = new LinearUnitParameter(this.DisplayName, ParameterNames.Tolerance, ParameterType.Required, ParameterDirection.Input) { Value = 0.0d };
            toleranceParameter.AddHostParameter(inputDataSourceParameter);
            toleranceParameter.AddUpdateHandler(this.UpdateUnits);

            var radiusParameter = new LinearUnitParameter(this.DisplayName, ParameterNames.Radius, ParameterType.Required, ParameterDirection.Input) { Value = 1.0d };
            radiusParameter.AddHostParameter(inputDataSourceParameter);
            // Radius also hosts the tolerance parameter because its validity is judged against the
            // tolerance value in CheckToleranceRadius. Both unit parameters use UpdateUnits.
            radiusParameter.AddHostParameter(toleranceParameter);
            radiusParameter.AddUpdateHandler(this.UpdateUnits);

            var disperseMethod = new EnumValueParameter<DispersePointsMethod>(this.DisplayName, ParameterNames.DisperseMethodParam, ParameterType.Required, ParameterDirection.Input, null);
            var disperseParameter = new EnumValueParameter<DispersePointsPattern>(this.DisplayName, ParameterNames.DispersePatternParam, ParameterType.Required, ParameterDirection.Input, null);

            // Fields
            var descriptions = ParametersProperties.ToDictionary(x => x.Key, x => new ParameterDescription
            {
                DisplayName = ReflectionNameHelper.GetEnumDisplayName(x.Key),
                Description = ReflectionNameHelper.GetEnumDescription(x.Key),
                DefaultFieldName = x.Value.DefaultFieldName,
                FieldType = x.Value.FieldType
            });

            // Each key of ParametersProperties gets a description holding the enum's display name
            // and description plus its default field name and type. Values and Keys both start
            // with all three options, and UpdateFields may later narrow Values.
            var disperseFieldsParameter = new EnumChoiceParameter<DispersePointsParameter>(this.DisplayName, ParameterNames.DisperseParameter, ParameterType.Optional, descriptions, null);
            disperseFieldsParameter.Values = ParametersProperties.Keys.ToArray();
            disperseFieldsParameter.Keys = ParametersProperties.Keys.ToArray();
            disperseFieldsParameter.AddHostParameter(inputDataSourceParameter);
            disperseFieldsParameter.AddHostParameter(outputFeatureClassParameter);
            disperseFieldsParameter.AddUpdateHandler(this.UpdateFields);

            // The optional polyline output depends on both the input and the point output.
            // Validation rejects it when it shares the point output's path.
            var outLinesParameter = new OutputFeatureClassParameter(this.DisplayName, ParameterNames.OutLines, ParameterType.Optional);
            outLinesParameter.Geometry = GeometryType.Polyline;
            outLinesParameter.AddHostParameter(inputDataSourceParameter);
            outLinesParameter.AddHostParameter(outputFeatureClassParameter);

            // The order here is the order in which the parameters are listed in the collection.
            return new NamedItemCollection
            {
               inputDataSourceParameter,
               outputFeatureClassParameter,
               toleranceParameter,
               radiusParameter,
               disperseMethod,
               disperseParameter,
               disperseFieldsParameter,
               outLinesParameter
            };
        }

        protected override async Task OnInitialize()
        {
            await base.OnInitialize();
        }

        /// <summary>
        /// Runs once per parameter and adds errors to the given log. The DisperseParameter case is
        /// the exception: when its checks run, the log built by ParameterValidator is returned
        /// instead of result.
        /// </summary>
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            // Yields first so the method always returns to its caller before any check runs.
            await Task.Yield();

            switch (param.Name)
            {
                case ParameterNames.OutputFeatures:
                {
                    // The output must be compatible with the input source, as judged by
                    // LayerSourceHelpers.
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(this.Parameters[ParameterNames.InputFeatures], param))
                    {
                        result.AddError(ValidationMessages.InvalidOutput, ErrorSeverity.High);
                    }
                    break;
                }
                case ParameterNames.Tolerance:
                {
                    if (((LinearUnitParameter)param).Value < 0)
                    {
                        result.AddError(ValidationMessages.NegativeTolerance, ErrorSeverity.High);
                    }
                    break;
                }
                case ParameterNames.Radius:
                {
                    var toleranceParam = (LinearUnitParameter)this.Parameters[ParameterNames.Tolerance];
                    var radiusParam = (LinearUnitParameter)param;
                    // Example: a tolerance of 5 m and a radius of 0.004 km give a radius of 4 m
                    // after conversion. That is not greater than 5, so the radius is flagged.
                    if (radiusParam.Value <= 0 || !CheckToleranceRadius(toleranceParam, radiusParam))
                    {
                        result.AddError(ValidationMessages.InvalidRadius, ErrorSeverity.High);
                    }
                    break;
                }
                case ParameterNames.OutLines:
                {
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(this.Parameters[ParameterNames.InputFeatures], param))
                    {
                        result.AddError(ValidationMessages.InvalidOutput, ErrorSeverity.High);
                    }

                    // Paths are compared without regard to case. No duplicate error is raised
                    // while the lines output has no path yet.
                    var outLinesPath = ((IDatasetSource)param).SourcePath;
                    var outputPath = ((IDatasetSource)this.Parameters[ParameterNames.OutputFeatures]).SourcePath;
                    if (!string.IsNullOrEmpty(outLinesPath) && string.Compare(outLinesPath, outputPath, true) == 0)
                    {
                        result.AddError(ValidationMessages.SameOutputPaths, ErrorSeverity.High);
                    }
                    break;
                }
                case ParameterNames.DisperseParameter:
                {
                    var disperseFields = (EnumChoiceParameter<DispersePointsParameter>)param;
                    var selectedDisperse = disperseFields.DisplayNames;
                    // Field names are checked only when at least one field option is chosen and
                    // the point output is set. The workspace field type profile and the input's
                    // field names and types are passed along.
                    if (selectedDisperse != null && selectedDisperse.Count != 0)
                    {
                        var outputFeatureClassParameter = (OutputFeatureClassParameter)this.Parameters[ParameterNames.OutputFeatures];
                        if (!outputFeatureClassParameter.IsEmpty2)
                        {
                            var fieldProfile = FieldTypeProfile.ForWorkspace(outputFeatureClassParameter.Workspace);
                            if (fieldProfile != null
                                && ((SourceItemList)this.Parameters[ParameterNames.InputFeatures]).FirstEntry is IGeometryDataSource inputSource)
                            {
                                var inputFields = inputSource.Fields.Select(f => new FieldDescriptor
                                {
                                    Name = f.Name,
                                    Type = f.FieldType
                                });
                                return ParameterValidator.CreateFieldCollection<DispersePointsParameter>(disperseFields, fieldProfile, inputFields, ValidationDatasetType.FeatureClass, null);
                            }
                        }
                    }
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads every parameter, converts distances into map units, records statistics, and then
        /// runs the dispersal through DispersePointsTool2.
        /// </summary>
        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
            var inputDataSource = inputDataSourceParameter.FirstEntry;
            // The selection is used only if the enabled option or the parameter asks for it and
            // the input actually has a selection. If HasSelection is false, every feature is
            // processed.
            var useSelection = ((options?.Enabled ?? false) || inputDataSourceParameter.UseSelection)
                && await inputDataSourceParameter.HasSelection.GetValueAsync();
            var inputFeatureSource = inputDataSource.ToFeatureSource();

            var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatures];
            var outputPath = outputFeatureClassParameter.Location;
            var outputFeatureClassName = outputFeatureClassParameter.DatasetName;
            var outputFolderPath = outputFeatureClassParameter.Workspace;

            var spatialReference = inputDataSourceParameter.GetSpatialReference();

            var disperseMethodParam = (EnumValueParameter<DispersePointsMethod>)parameters[ParameterNames.DisperseMethodParam];
            var disperseMethod = disperseMethodParam.Value;
            ParameterStatistics.SetEnumValue(disperseMethodParam, this.DisplayName, StatisticsPropertyType.Method);

            var disperseParameter = (EnumValueParameter<DispersePointsPattern>)parameters[ParameterNames.DispersePatternParam];
            var disperseValue = disperseParameter.Value;
            ParameterStatistics.SetEnumValue(disperseParameter, this.DisplayName, StatisticsPropertyType.DispersePattern);

            var toleranceParameter = (LinearUnitParameter)parameters[ParameterNames.Tolerance];
            var toleranceUnits = toleranceParameter.SelectedUnits;
            StatisticsManager.SetValue(this.DisplayName, StatisticsPropertyType.ToleranceUnits, toleranceUnits);
            // The tolerance is kept as a Distance. Units stays null when no unit is selected.
            Distance toleranceConfig = null;
            if (!toleranceParameter.IsEmpty2 && toleranceParameter.Value.HasValue)
            {
                toleranceConfig = new Distance()
                {
                    Value = toleranceParameter.Value.Value,
                    Units = toleranceUnits != default ? UnitCatalog.ToUnit(toleranceParameter.SelectedUnits) : null
                };
            }
            // Statistics record the tolerance as the user entered it, so this call comes before
            // the conversion on the next line.
            ParameterStatistics.SetValuePosition(this.DisplayName, toleranceConfig.Value, 0d, StatisticsPropertyType.Tolerance);
            // The tolerance value is converted into the spatial reference's unit. For example, 10
            // feet in a metre-based reference becomes 3.048.
            toleranceConfig.Value = GeometryHelpers.ConvertDistance(toleranceConfig.Value, UnitCatalog.ToUnit(toleranceUnits), spatialReference.Unit);

            var radiusParameter = (LinearUnitParameter)parameters[ParameterNames.Radius];
            var radiusUnits = radiusParameter.SelectedUnits;
            // A missing radius counts as 0. The converted value becomes MinimumSpacing; for
            // example, 1 km in a metre-based reference gives 1000.
            var mapRadius = GeometryHelpers.ConvertDistance(radiusParameter.Value.GetValueOrDefault(), UnitCatalog.ToUnit(radiusUnits), spatialReference.Unit);
            StatisticsManager.SetValue(this.DisplayName, StatisticsPropertyType.RadiusUnits, radiusUnits);
            ParameterStatistics.SetValuePosition(this.DisplayName, radiusParameter.Value.GetValueOrDefault(), 1d, StatisticsPropertyType.Radius);

            // DisplayNames maps each chosen field option to its output field name and is passed on
            // as the settings' Parameters.
            var disperseFields = (EnumChoiceParameter<DispersePointsParameter>)parameters[ParameterNames.DisperseParameter];
            var selectedDisperse = disperseFields.DisplayNames;
            ParameterStatistics.SetSelectedParameters(disperseFields, this.DisplayName, ParametersProperties);

            var settings = new DispersePointsSettings
            {
                FeatureSource = inputFeatureSource,
                UseSelection = useSelection,
                Name = outputFeatureClassName,
                WorkspacePath = outputFolderPath,
                FeatureDatasetName = outputFeatureClassParameter.FeatureDatasetName,
                Crs = spatialReference,
                Layer = toleranceConfig,
                MinimumSpacing = mapRadius,
                Method = disperseMethod,
                Pattern = disperseValue,
                Parameters = selectedDisperse,
            };

            // The line output is requested only when its parameter is filled. Its dataset name,
            // feature dataset and workspace are then copied into the settings.
            var outLinesParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutLines];
            if (!outLinesParameter.IsEmpty2)
            {
                settings.CreateOutput = true;
                settings.FeatureDataset = outLinesParameter.FeatureDatasetName;
                settings.OutputName = outLinesParameter.DatasetName;
                settings.Workspace = outLinesParameter.Workspace;
            }

            // The statistics calls run inside QueuedTask.Run, ArcGIS Pro's queued worker thread.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, this.DisplayName);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, this.DisplayName, useSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, this.DisplayName);
                if (!outLinesParameter.IsEmpty2)
                {
                    ParameterStatistics.SetDatastoreType(outLinesParameter, this.DisplayName, StatisticsPropertyType.OutputLinesDataType, StatisticsPropertyType.OutputLinesDataDBMSType);
                }
            });

            // M and Z flags are read from the input source on the queued thread. They stay null if
            // that read does not set them and are handed to the executor.
            bool? hasM = null;
            bool? hasZ = null;
            await QueuedTask.Run(() =>
            {
                hasM = inputFeatureSource.HasMeasures();
                hasZ = inputFeatureSource.GetHasZ();
            });

            var executor = new DispersePointsTool2(settings)
            {
                HasM = hasM,
                HasZ = hasZ
            };

            // The executor does the actual dispersal and receives the cancel tracker, which may be
            // null.
            await executor.ExecuteAsync(trackCancel);
        }

        /// <summary>
        /// Copies the current parameter values into the customizable properties and creates each
        /// configuration object on first use. A missing tolerance or radius value is stored as 0.
        /// </summary>
        public override void SaveParametersState()
        {
            base.SaveParametersState();

            this.DisperseMethod = ((EnumValueParameter<DispersePointsMethod>)this.Parameters[ParameterNames.DisperseMethodParam]).Value;
            this.DispersePattern = ((EnumValueParameter<DispersePointsPattern>)this.Parameters[ParameterNames.DispersePatternParam]).Value;

            if (ToleranceConf == null)
            {
                ToleranceConf = new ToleranceConfig();
            }
            var toleranceParam = (LinearUnitParameter)this.Parameters[ParameterNames.Tolerance];
            ToleranceConf.Value = toleranceParam.Value.GetValueOrDefault();
            ToleranceConf.Units = toleranceParam.SelectedUnits;

            if (RadiusConf == null)
            {
                RadiusConf = new RadiusConfig();
            }
            var radiusParam = (LinearUnitParameter)this.Parameters[ParameterNames.Radius];
            RadiusConf.Value = radiusParam.Value.GetValueOrDefault();
            RadiusConf.Units = radiusParam.SelectedUnits;


            var disperse = (EnumChoiceParameter<DispersePointsParameter>)this.Parameters[ParameterNames.DisperseParameter];
            var selectedDisperse = disperse.DisplayNames;

            if (Fid == null)
            {
                Fid = new FidConfig();
            }

            // A key's presence in DisplayNames decides the Add flag. When the key is absent, Add
            // becomes false and the previously stored field name is kept.
            if (!selectedDisperse.TryGetValue(DispersePointsParameter.FID, out var fid))
            {
                Fid.Add = false;
            }
            else
            {
                Fid.Add = true;
                Fid.FieldName = fid;
            }

            if (OriginalPoint == null)
            {
                OriginalPoint = new OriginalPointConfig();
            }

            // X and Y are handled independently, so either one can be stored as added without the
            // other.
            if (!selectedDisperse.TryGetValue(DispersePointsParameter.POINT_X, out var x))
            {
                OriginalPoint.AddX = false;
            }
            else
            {
                OriginalPoint.AddX = true;
                OriginalPoint.XFieldName = x;
            }

            if (!selectedDisperse.TryGetValue(DispersePointsParameter.POINT_Y, out var y))
            {
                OriginalPoint.AddY = false;
            }
            else
            {
                OriginalPoint.AddY = true;
                OriginalPoint.YFieldName = y;
            }
        }

        /// <summary>
        /// Restores the parameters from the customizable properties. Tolerance and radius are
        /// restored only when their configuration objects exist.
        /// </summary>
        public override void LoadParametersState()
        {
            base.LoadParametersState();

            ((EnumValueParameter<DispersePointsMethod>)this.Parameters[ParameterNames.DisperseMethodParam]).Value = this.DisperseMethod;
            ((EnumValueParameter<DispersePointsPattern>)this.Parameters[ParameterNames.DispersePatternParam]).Value = this.DispersePattern;

            if (this.ToleranceConf is not null)
            {
                var toleranceParam = (LinearUnitParameter)this.Parameters[ParameterNames.Tolerance];
                toleranceParam.Value = ToleranceConf.Value;
                toleranceParam.SelectedUnits = ToleranceConf.Units;
            }

            if (this.RadiusConf is not null)
            {
                var radiusParam = (LinearUnitParameter)this.Parameters[ParameterNames.Radius];
                radiusParam.Value = RadiusConf.Value;
                radiusParam.SelectedUnits = RadiusConf.Units;
            }

            // Field choices are restored only when both Fid and OriginalPoint exist. Otherwise the
            // parameter keeps the state set up in ConstructParameters.
            if (this.Fid == null || this.OriginalPoint == null)
                return;
            var disperseFieldsParam = (EnumChoiceParameter<DispersePointsParameter>)this.Parameters[ParameterNames.DisperseParameter];
            var descriptions = disperseFieldsParam.Descriptions;
            var selectedDisperse = new Dictionary<DispersePointsParameter, string>
            {
                { DispersePointsParameter.FID, Fid.FieldName },
                { DispersePointsParameter.POINT_X, OriginalPoint.XFieldName },
                { DispersePointsParameter.POINT_Y, OriginalPoint.YFieldName },
            };

            // The saved field names overwrite each description's DefaultFieldName and also become
            // the parameter's DisplayNames.
            foreach (var pair in selectedDisperse)
            {
                descriptions[pair.Key].DefaultFieldName = pair.Value;
            }
            disperseFieldsParam.DisplayNames = selectedDisperse;

            var _selectedDisperseFields = new Dictionary<DispersePointsParameter, bool>
            {
                { DispersePointsParameter.FID, Fid.Add },
                { DispersePointsParameter.POINT_X, OriginalPoint.AddX },
                { DispersePointsParameter.POINT_Y, OriginalPoint.AddY },
            };

            // Keys receives only the options whose Add flag is true. For example, Fid.Add true,
            // AddX false and AddY true give FID and POINT_Y.
            disperseFieldsParam.Keys = _selectedDisperseFields.Where(p => p.Value).Select(p => p.Key);
        }

        /// <summary>
        /// The attribute supplies RANDOMLY as the method's default, and EXPANDED for the pattern.
        /// </summary>
        [CustomizableProperty(DispersePointsMethod.RANDOMLY)]
        public DispersePointsMethod DisperseMethod { get; set; }

        [CustomizableProperty(DispersePointsPattern.EXPANDED)]
        public DispersePointsPattern DispersePattern { get; set; }

        /// <summary>
        /// Each of the following configuration properties defaults to null. LoadParametersState
        /// checks for that before using them, and SaveParametersState creates them when they are
        /// missing.
        /// </summary>
        [CustomizableProperty(null)]
        public ToleranceConfig ToleranceConf { get; set; }

        [CustomizableProperty(null)]
        public RadiusConfig RadiusConf { get; set; }

        [CustomizableProperty(null)]
        public FidConfig Fid { get; set; }

        [CustomizableProperty(null)]
        public OriginalPointConfig OriginalPoint { get; set; }

        /// <summary>
        /// Holds a tolerance value and its unit. Its default value of 0.0 matches the parameter
        /// default in ConstructParameters.
        /// </summary>
        public sealed class ToleranceConfig
        {
            [CustomizableProperty(0.0d)]
            public double Value { get; set; }

            [CustomizableProperty(typeof(Units), 9)]
            public Units Units { get; set; }
        }

        /// <summary>
        /// Holds a radius value and its unit. Its default value of 1.0 matches the parameter
        /// default in ConstructParameters.
        /// </summary>
        public sealed class RadiusConfig
        {
            [CustomizableProperty(1.0d)]
            public double Value { get; set; }

            [CustomizableProperty(typeof(Units), 9)]
            public Units Units { get; set; }
        }

        /// <summary>
        /// Holds whether the original feature ID field is added and what it is named.
        /// </summary>
        public sealed class FidConfig
        {
            [CustomizableProperty(false)]
            public bool Add { get; set; }

            [CustomizableProperty("ORIG_OID")]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Holds whether the original X and Y coordinate fields are added and what they are named.
        /// Each coordinate has its own flag and name.
        /// </summary>
        public sealed class OriginalPointConfig
        {
            [CustomizableProperty(false)]
            public bool AddX { get; set; }

            [CustomizableProperty("ORIG_X")]
            public string XFieldName { get; set; }

            [CustomizableProperty(false)]
            public bool AddY { get; set; }

            [CustomizableProperty("ORIG_Y")]
            public string YFieldName { get; set; }
        }

        /// <summary>
        /// Maps each field option to its default name, field type and two statistics keys. It feeds
        /// the parameter descriptions in ConstructParameters and SetSelectedParameters in Execute.
        /// </summary>
        private static readonly Dictionary<DispersePointsParameter, StatisticsFieldSettings> ParametersProperties = new Dictionary<DispersePointsParameter, StatisticsFieldSettings>
        {
            [DispersePointsParameter.FID] = new()
            {
                DefaultFieldName = "ORIG_FID",
                FieldType = FieldType.Integer,
                FirstStatisticsType = StatisticsPropertyType.FIDSelected,
                SecondStatisticsType = StatisticsPropertyType.FIDFieldNameChanged,
            },
            [DispersePointsParameter.POINT_X] = new()
            {
                DefaultFieldName = "ORIG_X",
                FieldType = FieldType.Double,
                FirstStatisticsType = StatisticsPropertyType.XSelected,
                SecondStatisticsType = StatisticsPropertyType.XFieldNameChanged,
            },
            [DispersePointsParameter.POINT_Y] = new()
            {
                DefaultFieldName = "ORIG_Y",
                FieldType = FieldType.Double,
                FirstStatisticsType = StatisticsPropertyType.YSelected,
                SecondStatisticsType = StatisticsPropertyType.YFieldNameChanged,
            },
        };

        /// <summary>
        /// Returns true when either value is missing, leaving that case to the other checks.
        /// Otherwise the radius is converted into the tolerance's unit only when the units differ,
        /// and it must be strictly greater. Example: a tolerance of 2 m and a radius of 200 cm give
        /// 2 m, which is not greater than 2, so the result is false.
        /// </summary>
        private static bool CheckToleranceRadius(LinearUnitParameter toleranceParam, LinearUnitParameter radiusParam)
        {
            var toleranceValue = toleranceParam.Value;
            var radiusValue = radiusParam.Value;
            if (!toleranceValue.HasValue || !radiusValue.HasValue)
            {
                return true;
            }

            var radius = radiusValue.Value;
            var radiusUnit = radiusParam.SelectedUnits;
            var toleranceUnit = toleranceParam.SelectedUnits;
            if (toleranceUnit != radiusUnit)
            {
                radius = GeometryHelpers.ConvertDistance(radius, UnitCatalog.ToUnit(radiusUnit), UnitCatalog.ToUnit(toleranceUnit));
            }

            return radius > toleranceValue.Value;
        }

        /// <summary>
        /// Dispatches the input parameter to the output through LayerSourceHelpers each time the
        /// output refreshes.
        /// </summary>
        private Task UpdateOutputFeatureClass()
        {
            var inputDataSourceParameter = this.Parameters[ParameterNames.InputFeatures];
            var outputFeatureClassParameter = this.Parameters[ParameterNames.OutputFeatures];

            return LayerSourceHelpers.DispatchAsync(this.DisplayName, outputFeatureClassParameter, inputDataSourceParameter, false, false);
        }

        /// <summary>
        /// Applies the input's current spatial reference to both distance parameters whenever
        /// either one refreshes.
        /// </summary>
        private Task UpdateUnits()
        {
            var toleranceParam = (LinearUnitParameter)this.Parameters[ParameterNames.Tolerance];
            var radiusParam = (LinearUnitParameter)this.Parameters[ParameterNames.Radius];

            var spatialReference = ((SourceItemList)this.Parameters[ParameterNames.InputFeatures]).GetSpatialReference();

            toleranceParam.ApplySpatialReference(spatialReference);
            radiusParam.ApplySpatialReference(spatialReference);

            return Task.CompletedTask;
        }

        /// <summary>
        /// Offers all field options unless the selected input exposes fields and none of them has
        /// the OID type. In that case only POINT_X and POINT_Y remain, because there is no ID to
        /// copy.
        /// </summary>
        private Task UpdateFields()
        {
            var inputFeatureSource = ((IDataSourceCollection2)this.Parameters[ParameterNames.InputFeatures]).Selected;
            var inputFields = Enum.GetValues<DispersePointsParameter>();
            if (inputFeatureSource is IFieldSource fieldSource && !fieldSource.Fields.Any(f => f.FieldType == SoldeVik.TelroDor.Objects.Data.FieldType.OID))
                inputFields = new[] { DispersePointsParameter.POINT_X, DispersePointsParameter.POINT_Y };
            ((EnumChoiceParameter<DispersePointsParameter>)this.Parameters[ParameterNames.DisperseParameter]).Values = inputFields;

            return Task.CompletedTask;
        }

        /// <summary>
        /// These strings are the keys used both to look up parameters in Parameters and in the
        /// validation switch, so each must match the name given to the parameter's constructor.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string OutputFeatures = "out_feature_class";
            public const string Tolerance = "tolerance";
            public const string Radius = "radius";
            public const string DisperseMethodParam = "method";
            public const string DispersePatternParam = "pattern";
            public const string DisperseParameter = "fields";
            public const string OutLines = "out_lines";
        }
    }
}
