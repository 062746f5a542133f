/*
 * Defines a tool that exports features from one feature-class input to a GPX file.
 * ConstructParameters builds seven parameters and ties the dependent ones to the input, or to the
 * attribute choice, through host links and update handlers. Those handlers derive the output path,
 * narrow the GPX object type from the geometry and its service fields, limit the attribute
 * choices, label the extra-column option with a count, and switch the time zone and zero-date
 * options on or off. Validation warns about shapefiles and definition queries and checks chosen
 * fields against the source. Execute reads the settled values, records them as statistics, packs
 * them into GpxExportOptions and runs GpxFeatureExporter.
 */
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.GPX;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.GPX.ExportToGpx
{
    public sealed class Export2GpxTool : ToolBase
    {
        /// <summary>
        /// Pairs GPX attribute types with a default source field name and field type; GetParameter
        /// looks entries up here when ConstructParameters builds the attribute descriptions, so
        /// each entry is keyed by its first tuple item.
        /// </summary>
        private readonly IList<Tuple<GPXAttributeTypes, string, FieldType>> gpxAttributeDefaultFieldNames;

        /// <summary>
        /// Fills the default-field list that GetParameter reads, which has to be populated before
        /// attribute descriptions are built.
        /// </summary>
        public Export2GpxTool()
        {
            gpxAttributeDefaultFieldNames = new List<Tuple<GPXAttributeTypes, string, FieldType>>
            {
                Tuple.Create(GPXAttributeTypes.Name, Core.Label.NAME, FieldType.String),
                Tuple.Create(GPXAttributeTypes.Descr, Core.Label.DESCRIPTION, FieldType.String),
                Tuple.Create(GPXAttributeTypes.Comment, Core.Label.COMMENT, FieldType.String),
                Tuple.Create(GPXAttributeTypes.Symbol, Core.Label.SYMBOL, FieldType.String),
                Tuple.Create(GPXAttributeTypes.Time, Core.Label.TIMESTAMP, FieldType.Date),
                Tuple.Create(GPXAttributeTypes.Elevation, Core.Label.ELEVATION, FieldType.Double)
            };
        }

        public override IParameterCollection ConstructParameters()
        {
            // Restricts the input to feature classes; the geometry-based handlers below rely on
            // the selected source exposing a shape type.
            var inputOptions = new DatasetOptions { DatasetType = XtDatasetType.FeatureClass };
            var inputParameter = new SourceItemList(Name, ParameterNames.InputFeatures, inputOptions, ParameterType.Required, false);

            // The output path is hosted on the input, and UpdateOutputFile fills it from the input
            // until the user edits it.
            var outputFileParameter = new OutputFileParameter(Name, ParameterNames.OutputFile, ParameterType.Required, ParameterDirection.Output)
            {
                DesiredExtension = "gpx",
            };
            outputFileParameter.AddFileFilter(Properties.Resources.GpxFileFilter, ["gpx"]);
            outputFileParameter.AddHostParameter(inputParameter);
            outputFileParameter.AddUpdateHandler(UpdateOutputFile);

            // Geometry type starts with no filter; UpdateGeometryType narrows it and picks a
            // default from the input's shape and fields.
            var geometryTypeParameter = new EnumValueParameter<GpxObjectType>(Name, ParameterNames.GeometryType, ParameterType.Required, ParameterDirection.Input, null);
            geometryTypeParameter.AddHostParameter(inputParameter);
            geometryTypeParameter.AddUpdateHandler(UpdateGeometryType);

            // Builds one description per value of GPXAttributeTypes via GetParameter, so every
            // enum value is looked up in gpxAttributeDefaultFieldNames.
            var attributeDescriptions = EnumHelper.GetValues<GPXAttributeTypes>().ToDictionary(parameter => parameter, GetParameter);
            var attributesParameter = new EnumChoiceParameter<GPXAttributeTypes>(Name, ParameterNames.Attributes, ParameterType.Optional, attributeDescriptions, null);
            attributesParameter.AddHostParameter(inputParameter);
            attributesParameter.AddUpdateHandler(UpdateFieldsParameter);

            // Hosted on both input and geometry type because the count of extra columns in its
            // label depends on the shape and on the chosen GPX object type.
            var keepAdditionalParameter = new BooleanParameter(Name, ParameterNames.KeepAdditionalAttributes, ParameterType.Optional, ParameterDirection.Input);
            keepAdditionalParameter.AddHostParameter(inputParameter);
            keepAdditionalParameter.AddHostParameter(geometryTypeParameter);
            keepAdditionalParameter.AddUpdateHandler(UpdateKeepAdditionalParameter);

            // Keys are UTC offset strings and labels are the zone display names; the default key
            // is the local zone's offset.
            var timeZoneParameter = new DictionaryParameter(Name, ParameterNames.TimeZone, ParameterType.Optional, ParameterDirection.Input);
            foreach (var zone in TimeZoneInfo.GetSystemTimeZones())
            {
                timeZoneParameter.AddValue(zone.GetUtcOffsetString(), zone.DisplayName);
            }
            timeZoneParameter.Value = TimeZoneInfo.Local.GetUtcOffsetString();
            // Time zone and zero date depend on whether the Time attribute is chosen, so both are
            // hosted on the attributes parameter rather than on the input.
            timeZoneParameter.AddHostParameter(attributesParameter);
            timeZoneParameter.AddUpdateHandler(UpdateTimeZoneParameter);

            var zeroDateParameter = new BooleanParameter(Name, ParameterNames.ZeroDate, ParameterType.Optional, ParameterDirection.Input);
            zeroDateParameter.AddHostParameter(attributesParameter);
            zeroDateParameter.AddUpdateHandler(UpdateZeroDateParameter);

            return new NamedItemCollection { inputParameter, outputFileParameter, geometryTypeParameter, attributesParameter, keepAdditionalParameter, timeZoneParameter, zeroDateParameter };
        }

        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, 
            OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
            // Uses the selection only when either the options or the parameter ask for it and the
            // input actually has a selection; without a selection the whole source is exported.
            bool useSelection = (options?.Enabled == true 
                                 || inputDataSourceParameter.UseSelection)
                                && await inputDataSourceParameter.HasSelection.GetValueAsync();

            // Statistics on the input are read inside QueuedTask.Run, which runs the work on the
            // ArcGIS Pro main CIM thread that data-access calls require.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
            });

            var outputFileParameter = (OutputFileParameter)Parameters[ParameterNames.OutputFile];

            var gpxTypeParameter = (EnumValueParameter<GpxObjectType>)Parameters[ParameterNames.GeometryType];
            GpxFeatureType gpxOutputFeatureType = gpxTypeParameter.Value.ToGpxFeatureType();
            ParameterStatistics.SetEnumValue(gpxTypeParameter, Name, StatisticsPropertyType.OutputGpxFeatureType);

            // DisplayNames maps each chosen GPX attribute to its source field name and is handed
            // to the exporter as AttributeNames.
            IReadOnlyDictionary<GPXAttributeTypes, string> attributesParameter = 
                ((EnumChoiceParameter<GPXAttributeTypes>)Parameters[ParameterNames.Attributes]).DisplayNames;
            StatisticsManager.SetValue(Name, StatisticsPropertyType.Attributes, attributesParameter.ToStatisticsString());
            
            bool keepAdditionalAttributes = ((BooleanParameter)Parameters[ParameterNames.KeepAdditionalAttributes]).Value;
            StatisticsManager.SetValue(Name, StatisticsPropertyType.KeepAdditionalAttributes, keepAdditionalAttributes);

            var timeZoneParameter = (DictionaryParameter)Parameters[ParameterNames.TimeZone];
            // Picks the first system zone whose offset string equals the chosen key, so zones
            // sharing an offset resolve to the same zone; when the parameter is disabled tz stays
            // null and the local zone is used below.
            TimeZoneInfo tz = timeZoneParameter.Enabled
                ? TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(zone => zone.GetUtcOffsetString() == timeZoneParameter.Value)
                : null;

            var zeroDateParameter = (BooleanParameter)Parameters[ParameterNames.ZeroDate];
            // Zero date counts only while enabled, and UpdateZeroDateParameter enables it only
            // when Time is not among the chosen attributes.
            bool useZeroDate = zeroDateParameter.Enabled && zeroDateParameter.Value;
            StatisticsManager.SetValue(Name, StatisticsPropertyType.UseZeroDate, useZeroDate);

            // TimeZone falls back to the local zone when the time zone option is disabled or no
            // system zone matches the stored key.
            var exportOptions = new GpxExportOptions
            {
                Source = inputDataSourceParameter.FirstEntry.ToFeatureSource(),
                UseSelection = useSelection,
                DocumentName = outputFileParameter.FullName,
                FeatureType = gpxOutputFeatureType,
                AttributeNames = attributesParameter,
                IncludeAllFeatures = keepAdditionalAttributes,
                TimeZone = tz ?? TimeZoneInfo.Local,
                ApplyTimeZone = useZeroDate
            };

            // The cancel tracker is passed through so a long export can stop early.
            await new GpxFeatureExporter(exportOptions).ExportAsync(trackCancel);
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter parameter)
        {
            // Yields first so the rest of validation always continues asynchronously instead of
            // completing on the caller's stack.
            await Task.Yield();

            switch (parameter.Name)
            {
                case ParameterNames.InputFeatures:
                    var inputParameter = (SourceItemList)parameter;
                    IDataSource dataSource = inputParameter.FirstEntry;
                    // A missing or failed source gets no further checks here.
                    if (dataSource == null || dataSource is FailedDataSource)
                    {
                        break;
                    }

                    // Only FeatureSource2 inputs are checked for a file-based source ending in
                    // .shp, which produces a warning rather than an error.
                    if (dataSource is FeatureSource2 featureSource)
                    {
                        var source = featureSource.ToSource();
                        if (source?.IsFileBased == true && System.IO.Path.GetExtension(source.GetFullPath()) == ".shp")
                        {
                            result.AddWarning(Properties.Resources.Warning_File_Shapefile);
                        }
                    }

                    // Warns when the input is a feature layer with a non-empty definition query.
                    if (!string.IsNullOrEmpty((dataSource as FeatureSource2)?.Item.Unwrap<FeatureLayer>()?.DefinitionQuery))
                    {
                        result.AddWarning(Properties.Resources.Warning_Attributes_DefinitionQuery);
                    }
                    break;
                case ParameterNames.Attributes:
                    var attributesParameter = (EnumChoiceParameter<GPXAttributeTypes>)parameter;
                    var inputDataSourceParameter = (SourceItemList)Parameters[ParameterNames.InputFeatures];
                    // The field check is skipped when no attribute is chosen or no input is set.
                    if (!attributesParameter.DisplayNames.Any() || inputDataSourceParameter.IsEmpty2)
                    {
                        break;
                    }

                    // The field lookup runs on the main CIM thread, and result is replaced by the
                    // log CreateDatasetFieldResult returns for the chosen attributes against the
                    // input's fields.
                    await QueuedTask.Run(() =>
                    {
                        if (inputDataSourceParameter.FirstEntry is IFieldSource fieldSource)
                        {
                            result = ParameterValidator.CreateDatasetFieldResult(attributesParameter, fieldSource, null);
                        }
                    });
                    break;
            }

            return result;
        }

        /// <summary>
        /// Leaves the output path alone once it has been changed; otherwise derives it from the
        /// current input through DispatchAsync.
        /// </summary>
        private async Task UpdateOutputFile()
        {
            IParameter outputParameter = Parameters[ParameterNames.OutputFile];
            if (outputParameter.IsChanged)
            {
                return;
            }

            IParameter inputParameter = Parameters[ParameterNames.InputFeatures];
            await LayerSourceHelpers.DispatchAsync(Name, outputParameter, inputParameter, true, false);
        }

        private async Task UpdateGeometryType()
        {
            var gpxTypeParameter = (EnumValueParameter<GpxObjectType>)Parameters[ParameterNames.GeometryType];
            var inputParameter = (SourceItemList)Parameters[ParameterNames.InputFeatures];

            // With no input the filter is cleared; the current value is captured first and written
            // back afterwards so the choice is kept.
            if (inputParameter.IsEmpty2)
            {
                GpxObjectType currentType = gpxTypeParameter.Value;
                gpxTypeParameter.ApplyFilter(null, currentType);
                gpxTypeParameter.Value = currentType;
                return;
            }

            // Sources without geometry leave the geometry type parameter as it is.
            if (!(inputParameter.FirstEntry is IGeometryDataSource geometryDataSource))
            {
                return;
            }

            FeatureSource featureSource = geometryDataSource.ToFeatureSource();
            GeometryType shapeType = geometryDataSource.ShapeType;

            // Line and polygon inputs cannot become waypoints, so WAYPOINT is filtered out and
            // TRACK becomes the default.
            if (shapeType == GeometryType.Polyline || shapeType == GeometryType.Polygon)
            {
                gpxTypeParameter.ApplyFilter(x => x != GpxObjectType.WAYPOINT, GpxObjectType.TRACK);
            }
            else if (shapeType == GeometryType.Point)
            {
                // For points, the field check runs on the main CIM thread; a non-negative
                // FindField index counts as found. Route service fields are tested first, so a
                // class holding both route and track fields becomes ROUTE, and one holding neither
                // becomes WAYPOINT.
                GpxObjectType gpxType = await QueuedTask.Run(() =>
                {
                    if (GpxRoutePoint.ServiceFieldNames.All(f => featureSource.FindField(f) >= 0))
                    {
                        return GpxObjectType.ROUTE;
                    }

                    if (GpxTrackPoint.ServiceFieldNames.All(f => featureSource.FindField(f) >= 0))
                    {
                        return GpxObjectType.TRACK;
                    }

                    return GpxObjectType.WAYPOINT;
                });

                // Points keep every GPX type available, with the inferred type as default. Other
                // shape types change nothing here.
                gpxTypeParameter.ApplyFilter(null, gpxType);
                gpxTypeParameter.Value = gpxType;
            }
        }
        
        private Task UpdateFieldsParameter()
        {
            // A source without geometry yields Unknown, which offers the full attribute list.
            GeometryType shapeType = (((IDataSourceCollection2)Parameters[ParameterNames.InputFeatures]).Selected as IGeometryDataSource)?.ShapeType ?? GeometryType.Unknown;
            var parameter = (EnumChoiceParameter<GPXAttributeTypes>)Parameters[ParameterNames.Attributes];

            // Lines and polygons are offered only Name, Descr and Comment; every other shape type
            // gets all GPXAttributeTypes values.
            parameter.Values = (shapeType != GeometryType.Polyline && shapeType != GeometryType.Polygon
                ? Enum.GetValues(typeof(GPXAttributeTypes)).Cast<GPXAttributeTypes>()
                : new[] {GPXAttributeTypes.Name, GPXAttributeTypes.Descr, GPXAttributeTypes.Comment}).ToArray();
            
            return Task.CompletedTask;
        }

        /// <summary>
        /// Shows the number of source columns the export could carry beyond the chosen GPX
        /// attributes by appending it to the display name, or clears the label when there is no
        /// geometry source or the count is zero.
        /// </summary>
        private async Task UpdateKeepAdditionalParameter()
        {
            var inputParameter = (IDataSourceCollection2)Parameters[ParameterNames.InputFeatures];
            var keepAdditionalParameter = (BooleanParameter)Parameters[ParameterNames.KeepAdditionalAttributes];
            IDataSource dataSource = inputParameter.Selected;

            var featureDataSource = dataSource as IGeometryDataSource;
            if (featureDataSource == null)
            {
                keepAdditionalParameter.Label = null;
                return;
            }

            GeometryType shapeType = featureDataSource.ShapeType;
            GpxObjectType gpxType = ((EnumValueParameter<GpxObjectType>)Parameters[ParameterNames.GeometryType]).Value;
            GpxFeatureType featureType = GetFeatureType(shapeType, gpxType);

            // Counting needs field access, so it runs on the main CIM thread.
            int additionalColumnCount = await QueuedTask.Run(() => GetAdditionalAttributesCount(featureDataSource.ToFeatureSource(), featureType));

            // For example, a count of 3 gives a label of the display name followed directly by 3,
            // with nothing in between.
            keepAdditionalParameter.Label = additionalColumnCount <= 0
                ? null
                : $"{keepAdditionalParameter.DisplayName}{additionalColumnCount}";
        }

        /// <summary>
        /// Maps shape and GPX object type to the exporter's feature type: Polyline or Polygon with
        /// TRACK gives Track and with any other type gives Route; Point with TRACK gives
        /// TrackPoint, with ROUTE RoutePoint, and otherwise WayPoint; any other shape gives
        /// WayPoint.
        /// </summary>
        private static GpxFeatureType GetFeatureType(GeometryType shapeType, GpxObjectType gpxType)
        {
            var gpxFeatureType = GpxFeatureType.WayPoint;
            
            if (shapeType == GeometryType.Polyline || shapeType == GeometryType.Polygon)
            {
                gpxFeatureType = gpxType == GpxObjectType.TRACK ? GpxFeatureType.Track : GpxFeatureType.Route;
            }
            else if (shapeType == GeometryType.Point)
            {
                if (gpxType == GpxObjectType.TRACK)
                {
                    gpxFeatureType = GpxFeatureType.TrackPoint;
                }
                else if (gpxType == GpxObjectType.ROUTE)
                {
                    gpxFeatureType = GpxFeatureType.RoutePoint;
                }
            }

            return gpxFeatureType;
        }
        
        /// <summary>
        /// Adds three counts: name-matched attribute indices that are non-negative, every index
        /// CollectFieldIndexes returns, and non-negative feature-type indices. For example, matched
        /// [2, -1, 5], collected [7] and feature-type [-1, 4] give 2 + 1 + 1 = 4.
        /// </summary>
        private static int GetAdditionalAttributesCount(DataSource rowSource, GpxFeatureType featureType)
        {
            int[] matchedIndices = GpxAttributeMapper.MapAttributeIndexes(rowSource, featureType, GpxFlags.MatchByName, null);
            int[] predefinedIndices = GpxAttributeMapper.CollectFieldIndexes(rowSource);
            int[] featureTypeIndices = GpxAttributeMapper.MapFeatureAttributeIndexes(rowSource, featureType);

            return 
                matchedIndices.Count(x => x >= 0) 
                + predefinedIndices.Length 
                + featureTypeIndices.Count(x => x >= 0);
        }

        /// <summary>
        /// Enables the time zone option only when Time is chosen and its source field is not
        /// TimestampOffset, since such values carry their own offset. If the source has no fields
        /// or no field with that name, the option is enabled whenever Time is chosen.
        /// </summary>
        private Task UpdateTimeZoneParameter()
        {
            var input = (EnumChoiceParameter<GPXAttributeTypes>)Parameters[ParameterNames.Attributes];
            bool timeIsSelected = input.Keys.Contains(GPXAttributeTypes.Time);
            bool timezoneRequired = false;

            if (timeIsSelected)
            {
                string selectedFieldName = input.DisplayNames[GPXAttributeTypes.Time];

                if (((SourceItemList)Parameters[ParameterNames.InputFeatures]).FirstEntry is IFieldSource fieldSource)
                {
                    var sourceField = fieldSource.Fields.FirstOrDefault(f => f.Name == selectedFieldName);

                    if (sourceField != null)
                    {
                        timezoneRequired = sourceField.FieldType == FieldType.TimestampOffset;
                    }
                }
            }

            ((DictionaryParameter)Parameters[ParameterNames.TimeZone]).Enabled = timeIsSelected && !timezoneRequired;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Zero date is offered only when Time is not among the chosen attributes, so it and the
        /// time zone option are never enabled together.
        /// </summary>
        private Task UpdateZeroDateParameter()
        {
            var input = (EnumChoiceParameter<GPXAttributeTypes>)Parameters[ParameterNames.Attributes];
            
            ((BooleanParameter)Parameters[ParameterNames.ZeroDate]).Enabled = 
                !input.Keys.Contains(GPXAttributeTypes.Time);

            return Task.CompletedTask;
        }
        
        /// <summary>
        /// Builds the description for one GPX attribute from its enum display name and description
        /// plus the default field name and type taken from gpxAttributeDefaultFieldNames; editing
        /// is limited to existing fields.
        /// </summary>
        private ParameterDescription GetParameter(GPXAttributeTypes parameter)
        {
            var field = gpxAttributeDefaultFieldNames.FirstOrDefault(x => x.Item1 == parameter);

            var result = new ParameterDescription
            {
                DisplayName = ReflectionNameHelper.GetEnumDisplayName(parameter),
                Description = ReflectionNameHelper.GetEnumDescription(parameter),
                DefaultFieldName = field.Item2,
                FieldType = field.Item3,
                EditingTypes = XtParameterEditingType.Existing
            };
            return result;
        }
        
        /// <summary>
        /// These strings are both the parameter names given to the constructors and the keys every
        /// Parameters lookup in this class uses, so a value changed here changes both.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string OutputFile = "out_file";
            public const string GeometryType = "geometry";
            public const string Attributes = "fields";
            public const string KeepAdditionalAttributes = "keep_additional_attributes";
            public const string TimeZone = "utc_timezone";
            public const string ZeroDate = "use_zero_date";
        }
    }
}
