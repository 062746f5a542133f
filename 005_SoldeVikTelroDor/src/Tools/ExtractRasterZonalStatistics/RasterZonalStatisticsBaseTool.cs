/*
 * Defines the shared base for raster zonal statistics tools. It builds three inputs: a raster,
 * polygon zone features and a choice of statistics. It also checks that the raster input can be
 * opened and records statistics about the chosen inputs. ConstructParameters builds its statistics
 * choices from a shared table, and SetStatistics reads that same table when recording which
 * statistics were picked. SetStatistics looks parameters up by the resource display names that
 * ConstructParameters passes in and casts them to fixed types, so it expects a collection built by
 * ConstructParameters. Work that touches layers or datasets runs inside QueuedTask.Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;

using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Tools.ExtractRasterZonalStatistics
{
    using Resources = SoldeVik.TelroDor.Tools.Properties.Resources;

    /// <summary>
    /// Subclasses must supply ValidateParameter; raster checking, parameter construction and
    /// statistics recording are shared here and can be overridden.
    /// </summary>
    internal abstract class RasterZonalStatisticsBaseTool : ToolBase
    {
        /// <summary>
        /// Default output field names, one per statistic; they feed the DefaultFieldName of each
        /// entry in the table below.
        /// </summary>
        public const string MinDefaultFieldName = "Min_Val";
        public const string MaxDefaultFieldName = "Max_Val";
        public const string RangeDefaultFieldName = "Range_Val";
        public const string SumDefaultFieldName = "Sum_Val";
        public const string MeanDefaultFieldName = "Mean_Val";
        public const string StdDevDefaultFieldName = "StDev_Val";
        public const string CountDefaultFieldName = "Count_Val";

        /// <summary>
        /// Maps each selectable statistic to its default field name, output field type and the two
        /// statistics property types recorded for it. COUNT is the only Integer field; every other
        /// statistic is Double. ConstructParameters turns this table into the statistics choices
        /// and SetSelectedParameters reads it again, so a statistic missing here neither appears as
        /// a choice nor gets recorded.
        /// </summary>
        protected static readonly Dictionary<StatisticsParameter, StatisticsFieldSettings> StatisticsParametersProperties = new Dictionary<StatisticsParameter, StatisticsFieldSettings>()
        {
            {
                StatisticsParameter.COUNT,
                new StatisticsFieldSettings()
                {
                    DefaultFieldName = CountDefaultFieldName,
                    FieldType = FieldType.Integer,
                    FirstStatisticsType = StatisticsPropertyType.CountSelected,
                    SecondStatisticsType = StatisticsPropertyType.CountFieldNameChanged
                }
            },
            {
                StatisticsParameter.MAX,
                new StatisticsFieldSettings()
                {
                    DefaultFieldName = MaxDefaultFieldName,
                    FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.MaxSelected,
                    SecondStatisticsType = StatisticsPropertyType.MaxFieldNameChanged
                }
            },
            {
                StatisticsParameter.MIN,
                new StatisticsFieldSettings()
                {
                    DefaultFieldName = MinDefaultFieldName,
                    FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.MinSelected,
                    SecondStatisticsType = StatisticsPropertyType.MinFieldNameChanged
                }
            },
            {
                StatisticsParameter.MEAN,
                new StatisticsFieldSettings()
                {
                    DefaultFieldName = MeanDefaultFieldName,
                    FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.MeanSelected,
                    SecondStatisticsType = StatisticsPropertyType.MeanFieldNameChanged
                }
            },
            {
                StatisticsParameter.RANGE,
                new StatisticsFieldSettings()
                {
                    DefaultFieldName =RangeDefaultFieldName ,
                    FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.RangeSelected,
                    SecondStatisticsType = StatisticsPropertyType.RangeFieldNameChanged
                }
            },
            {
                StatisticsParameter.STDEV,
                new StatisticsFieldSettings()
                {
                    DefaultFieldName =StdDevDefaultFieldName ,
                    FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.StDevSelected,
                    SecondStatisticsType = StatisticsPropertyType.StDevFieldNameChanged
                }
            },
            {
                StatisticsParameter.SUM,
                new StatisticsFieldSettings()
                {
                    DefaultFieldName =SumDefaultFieldName ,
                    FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.SumSelected,
                    SecondStatisticsType = StatisticsPropertyType.SumFieldNameChanged
                }
            },
        };

        /// <summary>
        /// Construct tool parameters.
        /// </summary>
        public override IParameterCollection ConstructParameters()
        {
            // Limits the first input to raster datasets.
            var inputRasterOptions = new DatasetOptions()
            {
                DatasetType = XtDatasetType.RasterDataset
            };

            var inputRasterParameter = new SourceItemList(
                                                          Name,
                                                          Resources.RasterZonalStatisticsBaseTool_InputRasterParameterDisplayName,
                                                          inputRasterOptions,
                                                          ParameterType.Required,
                                                          false);

            // Zones must be polygon feature classes; other geometry types are filtered out of this
            // input.
            var inputFeaturesOptions = new DatasetOptions()
            {
                DatasetType = XtDatasetType.FeatureClass,
                GeometryTypes = new GeometryType[] { GeometryType.Polygon }
            };

            var inputFeaturesParameter = new SourceItemList(
                                                            Name,
                                                            Resources.RasterZonalStatisticsBaseTool_InputFeaturesParameterDisplayName,
                                                            inputFeaturesOptions,
                                                            ParameterType.Required,
                                                            false);

            // Builds one description per table entry, keyed by the same enum value. The display
            // name and description come from the enum member's metadata, while the field name and
            // type are copied from the table, and each entry is marked with editing type New.
            var statisticsPropertiesDictionary = StatisticsParametersProperties.
                ToDictionary(x => x.Key, x => new ParameterDescription()
                {
                    DisplayName = ReflectionNameHelper.GetEnumDisplayName(x.Key),
                    Description = ReflectionNameHelper.GetEnumDescription(x.Key),
                    DefaultFieldName = x.Value.DefaultFieldName,
                    FieldType = x.Value.FieldType,
                    EditingTypes = XtParameterEditingType.New
                });

            var statisticsParameter = new EnumChoiceParameter<StatisticsParameter>(Name,
                                                              Resources.RasterZonalStatisticsBaseTool_StatisticsParameterDisplayName,
                                                              ParameterType.Required,
                                                              statisticsPropertiesDictionary,
                                                              null);

            // Makes the input features parameter the host of the statistics choice.
            statisticsParameter.AddHostParameter(inputFeaturesParameter);

            // Holds the raster first, then the zone features, then the statistics choice.
            var parameters = new NamedItemCollection()
            {
                inputRasterParameter,
                inputFeaturesParameter,
                statisticsParameter
            };

            return parameters;
        }

        /// <summary>
        /// Appends to and returns the same log it was given. An empty raster input adds nothing,
        /// and a source that is neither RasterSource nor RasterDataSource passes without error.
        /// </summary>
        protected virtual async Task<IMessageLog> ValidateInputRaster(IMessageLog result, SourceItemList rasterParameter)
        {
            if (rasterParameter.IsEmpty2)
                return result;

            // Only the first entry of the list is validated.
            IDataSource dataSource = rasterParameter.FirstEntry;

            if (dataSource is RasterSource rasterSource)
            {
                var rasterLayer = rasterSource.Layer as BasicRasterLayer;
                // GetRaster is run through QueuedTask.Run because ArcGIS Pro requires this layer
                // access on its worker thread; the await keeps validation asynchronous for the
                // caller.
                bool isRasterMissing = await QueuedTask.Run(() => rasterLayer.GetRaster() == null);
                if (isRasterMissing)
                    result.AddError(Resources.RasterZonalStatisticsBaseTool_ValidateInputRaster_InvalidRaster, ErrorSeverity.High);
            }
            else if (dataSource is RasterDataSource rasterDataSource)
            {
                // A raster dataset source is checked by a plain null test, so no queued task is
                // needed here.
                if (rasterDataSource.RasterDataset == null)
                    result.AddError(Resources.RasterZonalStatisticsBaseTool_ValidateInputRaster_InvalidRaster, ErrorSeverity.High);
            }

            return result;

        }

        /// <summary>
        /// Each concrete tool decides how a single parameter is checked; it can call
        /// ValidateInputRaster for the raster input.
        /// </summary>
        public abstract Task<IMessageLog> ValidateParameter(IMessageLog result, IParameter param, IParameterCollection parameters);

        /// <summary>
        /// Set statistics properties.
        /// </summary>
        public virtual async Task SetStatistics(IParameterCollection parameters, OptionSet toolOptions)
        {
            // search for the input RasterLayer
            SourceItemList inputRasterParameter = (SourceItemList)parameters[Resources.RasterZonalStatisticsBaseTool_InputRasterParameterDisplayName];
            // Each cast throws InvalidCastException if the collection holds a different parameter
            // type under that display name.
            SourceItemList inputFeaturesParameter = (SourceItemList)parameters[Resources.RasterZonalStatisticsBaseTool_InputFeaturesParameterDisplayName];

            // Enabled tool options force selection use, and the short-circuit then skips querying
            // the layer. Otherwise HasSelection decides; for example, null options and a layer
            // with three selected features give true.
            bool useInputLayerSelection = (toolOptions != null && toolOptions.Enabled) || await inputFeaturesParameter.HasSelection.GetValueAsync();

            var statisticsParameter = (EnumChoiceParameter<StatisticsParameter>)parameters[Resources.RasterZonalStatisticsBaseTool_StatisticsParameterDisplayName];

            // The datastore and row-count probes are grouped in one queued task so they run
            // together on the worker thread.
            await QueuedTask.Run(() =>
            {
                // The raster input gets the generic datastore type, then its data type and DBMS
                // type are recorded under the raster-specific property types.
                ParameterStatistics.SetInputDatastoreType(inputRasterParameter, Name);

                // Check for Input raster datatype and dbmstype
                ParameterStatistics.SetDatastoreType(inputRasterParameter, Name, StatisticsPropertyType.InputRasterDataType, StatisticsPropertyType.InputRasterDataDBMSType);

                ParameterStatistics.SetInputDatastoreType(inputFeaturesParameter, Name);

                // Check for use selected features.
                ParameterStatistics.SetInputRowsCount(inputFeaturesParameter, Name, useInputLayerSelection);
            });

            // Runs after the queued task and outside it, recording which statistics were chosen by
            // way of the shared settings table.
            ParameterStatistics.SetSelectedParameters(statisticsParameter, Name, StatisticsParametersProperties);

        }
    }
}
