/*
 * Exports the chosen feature and raster inputs to a KML file through a tool whose dialog
 * parameters are built in ConstructParameters. Update handlers keep those parameters consistent:
 * they narrow each enum's options and enable or disable dependent fields as the input list and the
 * other choices change. ValidateParameterInternal reports inputs without a known spatial reference
 * and extents too small to use, caching spatial reference XML per input identifier between passes.
 * Execute reads every value, resolves an extraction boundary, records usage statistics and runs
 * LayerCounter with the assembled ExportOptions2, turning the layers it reports into warnings or
 * an error. SaveParametersState and LoadParametersState copy ten dialog choices to and from the
 * customizable properties.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Configurator.Configs;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Dialogs;
using KmlAltitudeMode = SoldeVik.KML.AltitudeMode;

namespace SoldeVik.TelroDor.Tools.KML
{
    /// <summary>
    /// IsHidden is set on the customization group. The CustomizableProperty members below are
    /// exactly the values SaveParametersState and LoadParametersState move between the properties
    /// and the dialog.
    /// </summary>
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class Export2KmlTool : ToolBase
    {
        // The names ConstructParameters gives the parameters (hidden strings, as there), by the names the window reads them under.
        public static class ParameterNames
        {
            /// <summary>
            /// These are static readonly fields, so each name is resolved once, the first time
            /// ParameterNames is touched, and is then shared by every tool instance.
            /// </summary>
            public static readonly string InputLayersParamName = StringResourceDecoder.Decrypt("", 61181);
            public static readonly string OutputFileParamName = StringResourceDecoder.Decrypt("", 58468);
            public static readonly string LabelByTypeParamName = StringResourceDecoder.Decrypt("", 58721);
            public static readonly string LabelByFieldParamName = StringResourceDecoder.Decrypt("", 57924);
            public static readonly string LabelPointLocationParamName = StringResourceDecoder.Decrypt("", 58778);
            public static readonly string GroupByFieldParamName = StringResourceDecoder.Decrypt("", 60972);
            public static readonly string GroupByParamName = StringResourceDecoder.Decrypt("", 60696);
            public static readonly string MapBoundariesParamName = StringResourceDecoder.Decrypt("", 62682);
            public static readonly string ExtractGraphicsOutsideBoundariesParamName = StringResourceDecoder.Decrypt("", 62542);
            public static readonly string UseCurrentMapExtentParamName = StringResourceDecoder.Decrypt("", 57415);
            public static readonly string AltitudeParamName = StringResourceDecoder.Decrypt("", 63199);
            public static readonly string AddGroundOverlayParamName = StringResourceDecoder.Decrypt("", 60831);
            public static readonly string AltitudeTransparentPercentageParamName = StringResourceDecoder.Decrypt("", 62176);
            public static readonly string AltitudeModeParamName = StringResourceDecoder.Decrypt("", 58415);
            public static readonly string AbsoluteWidthPixelsParamName = StringResourceDecoder.Decrypt("", 60013);
            public static readonly string ExtrudeParamName = StringResourceDecoder.Decrypt("", 60763);
            public static readonly string TimeParamName = StringResourceDecoder.Decrypt("", 57641);
            public static readonly string StartTimeParamName = StringResourceDecoder.Decrypt("", 59193);
            public static readonly string EndTimeParamName = StringResourceDecoder.Decrypt("", 58015);
            public static readonly string KmlImageTypeParamName = StringResourceDecoder.Decrypt("", 58489);
        }

        #region Params

        #region Constants

        /// <summary>
        /// Serves as both the Min of the AltitudeValue customizable property and the Minimum of the
        /// altitude value parameter in ConstructParameters, so the two bounds stay equal.
        /// </summary>
        private const double MinAltitudeValue = 0.0;
        /// <summary>
        /// Default for the AltitudeValue property only. ConstructParameters gives the matching
        /// DoubleValueParameter no initial value, and SaveParametersState stores 0 when that
        /// parameter is left empty.
        /// </summary>
        private const double DefaultAltitudeValue = 2000.0;

        #endregion

        /// <summary>
        /// Each of the following properties mirrors one dialog parameter. SaveParametersState
        /// copies the parameter values in, and LoadParametersState writes them back.
        /// </summary>
        [CustomizableProperty(typeof(KmlImageType), 0)]
        public KmlImageType ImageFormat { get; set; }

        [CustomizableProperty(typeof(KmlLabelByType), 0)]
        public KmlLabelByType LabelBy { get; set; }

        [CustomizableProperty(typeof(KmlLabelPointLocation), 0)]
        public KmlLabelPointLocation LabelPointLocation { get; set; }

        [CustomizableProperty(typeof(KmlFoldersType), 0)]
        public KmlFoldersType FoldersType { get; set; }

        [CustomizableProperty(typeof(KmlExtractionBoundariesType), 0)]
        public KmlExtractionBoundariesType ExtractionBoundariesType { get; set; }

        [CustomizableProperty(typeof(KmlAltitudeType), 0)]
        public KmlAltitudeType Altitude { get; set; }

        /// <summary>
        /// Stored as a plain double. The dialog parameter is nullable, so a null is turned into 0
        /// when it is saved.
        /// </summary>
        [CustomizableProperty(DefaultAltitudeValue, Min = MinAltitudeValue)]
        public double AltitudeValue { get; set; }

        /// <summary>
        /// Kept as a bool although the dialog uses KmlExtrudeType. Save maps EXTRUDE to true and
        /// anything else to false, and Load maps back to EXTRUDE or DONT_EXTRUDE.
        /// </summary>
        [CustomizableProperty(true)]
        public bool Extrude { get; set; }

        [CustomizableProperty(typeof(KmlAltitudeModeType), 1)]
        public KmlAltitudeModeType AltitudeMode { get; set; }

        [CustomizableProperty(typeof(KmlAltitudeUnitsType), 0)]
        public KmlAltitudeUnitsType AltitudeUnits { get; set; }

        /// <summary>
        /// Per-instance cache of spatial reference XML keyed by input identifier.
        /// ValidateParameterInternal writes it whenever a feature source yields a spatial reference
        /// and reads it when one does not. Entries are only added or overwritten here, never
        /// removed.
        /// </summary>
        private readonly Dictionary<string, string> _dataSourcePathSpatialRefXml = new Dictionary<string, string>();

        #endregion

        #region Construct parameters and their event handling

        /// <summary>
        /// Builds the twenty parameters and wires their dependencies. A parameter that lists others
        /// as hosts gets an update handler that recomputes its options or its Enabled flag from
        /// them. Most dependents start disabled, and their handlers switch them on for the one
        /// choice that needs them.
        /// </summary>
        public override IParameterCollection ConstructParameters()
        {
            // The input list accepts both feature classes and raster datasets, which is why the
            // validation and execution code branch on row, feature, table and dataset sources.
            var inputDatasetOptions = new DatasetOptions
            {
                DatasetType = XtDatasetType.FeatureClass | XtDatasetType.RasterDataset
            };
            var inputDataSourceParameter = new SourceItemList(Name, StringResourceDecoder.Decrypt("", 61181), inputDatasetOptions, ParameterType.Required, true);

            // A required output with a desired extension. Its file filter below offers two
            // extensions under the KmlFileFilter resource text.
            var outputFileParameter = new OutputFileParameter(Name, StringResourceDecoder.Decrypt("", 58468), ParameterType.Required, ParameterDirection.Output)
            {
                DesiredExtension = StringResourceDecoder.Decrypt("", 58588)
            };
            outputFileParameter.AddFileFilter(Properties.Resources.KmlFileFilter, new[] { StringResourceDecoder.Decrypt("", 58076), StringResourceDecoder.Decrypt("", 58588) });
            // Hosted by the input list, so UpdateOutputFile runs against the current inputs.
            outputFileParameter.AddHostParameter(inputDataSourceParameter);
            outputFileParameter.AddUpdateHandler(UpdateOutputFile);

            // Has no hosts and no handler, so its options never change. PNG is the starting value,
            // and Execute maps anything other than PNG to JPEG.
            var imageFormatParameter = new EnumValueParameter<KmlImageType>(Name, StringResourceDecoder.Decrypt("", 58489), ParameterType.Optional, ParameterDirection.Input, null)
            {
                Value = KmlImageType.PNG
            };

            // Required and starts at DONT_LABEL. UpdateLabelBy rebuilds its option list from the
            // kinds of input present.
            var labelByParameter = new EnumValueParameter<KmlLabelByType>(Name, StringResourceDecoder.Decrypt("", 58721), ParameterType.Required, ParameterDirection.Input, null)
            {
                Value = KmlLabelByType.DONT_LABEL
            };
            labelByParameter.AddHostParameter(inputDataSourceParameter);
            labelByParameter.AddUpdateHandler(UpdateLabelBy);

            // Hosted by both the inputs and the label mode, so it is re-enabled only after
            // UpdateLabelField sees LABEL_BY_FIELD.
            var labelFieldParameter = new FieldSelector(Name, StringResourceDecoder.Decrypt("", 57924), ParameterType.Optional, ParameterDirection.Input)
            {
                Enabled = false
            };
            labelFieldParameter.AddHostParameter(inputDataSourceParameter);
            labelFieldParameter.AddHostParameter(labelByParameter);
            labelFieldParameter.AddUpdateHandler(UpdateLabelField);

            // Starts disabled at FILE. UpdateLabelPointsLocation enables it only when labels are
            // requested and a non-point input could need a placement choice.
            var labelPointLocationParameter = new EnumValueParameter<KmlLabelPointLocation>(Name, StringResourceDecoder.Decrypt("", 58778), ParameterType.Optional, ParameterDirection.Input, null)
            {
                Value = KmlLabelPointLocation.FILE,
                Enabled = false
            };
            labelPointLocationParameter.AddHostParameter(inputDataSourceParameter);
            labelPointLocationParameter.AddHostParameter(labelByParameter);
            labelPointLocationParameter.AddUpdateHandler(UpdateLabelPointsLocation);

            // Required folder mode starting at DONT_CREATE_FOLDERS. UpdateFoldersType decides
            // whether BY_FIELD is offered and whether the parameter is usable at all.
            var foldersTypeParameter = new EnumValueParameter<KmlFoldersType>(Name, StringResourceDecoder.Decrypt("", 60972), ParameterType.Required, ParameterDirection.Input, null)
            {
                Value = KmlFoldersType.DONT_CREATE_FOLDERS
            };
            foldersTypeParameter.AddHostParameter(inputDataSourceParameter);
            foldersTypeParameter.AddUpdateHandler(UpdateFoldersType);

            // The class field depends on both the inputs and the folder mode, and UpdateClassField
            // enables it only for BY_FIELD.
            var classFieldParameter = new FieldSelector(Name, StringResourceDecoder.Decrypt("", 60696), ParameterType.Optional, ParameterDirection.Input)
            {
                Enabled = false
            };
            classFieldParameter.AddHostParameter(inputDataSourceParameter);
            classFieldParameter.AddHostParameter(foldersTypeParameter);
            classFieldParameter.AddUpdateHandler(UpdateClassField);

            // Required, with no hosts or handler of its own. The envelope parameter and the mask
            // list below both host it and switch on for EXTENT and SELECTED_FEATURES respectively.
            var extractionBoundariesParameter = new EnumValueParameter<KmlExtractionBoundariesType>(Name, StringResourceDecoder.Decrypt("", 62682), ParameterType.Required, ParameterDirection.Input, null)
            {
                Value = KmlExtractionBoundariesType.NO_BOUNDARIES
            };

            // Disabled until EXTENT is chosen. ValidateParameterInternal checks its size only in
            // that case.
            var boundariesParameter = new EnvelopeParameter(Name, StringResourceDecoder.Decrypt("", 62542), ParameterType.Optional, ParameterDirection.Input)
            {
                Enabled = false
            };
            boundariesParameter.AddHostParameter(extractionBoundariesParameter);
            boundariesParameter.AddUpdateHandler(UpdateExtent);

            // Masks must be polygon feature classes, which matches GetBoundariesByFeatures keeping
            // only a Polygon result.
            var maskDatasetOptions = new DatasetOptions
            {
                DatasetType = XtDatasetType.FeatureClass,
                GeometryTypes = new[] { Objects.Geometry.GeometryType.Polygon }
            };
            // Optional and disabled until UpdateMask sees SELECTED_FEATURES.
            var boundarySourceDataSourceParameter = new SourceItemList(Name, StringResourceDecoder.Decrypt("", 57415), maskDatasetOptions, ParameterType.Optional, false)
            {
                Enabled = false
            };
            boundarySourceDataSourceParameter.AddHostParameter(extractionBoundariesParameter);
            boundarySourceDataSourceParameter.AddUpdateHandler(UpdateMask);

            // Required altitude source starting at NO_ALTITUDE. UpdateAltitude decides which of
            // the other altitude types the inputs allow.
            var altitudeParameter = new EnumValueParameter<KmlAltitudeType>(Name, StringResourceDecoder.Decrypt("", 63199), ParameterType.Required, ParameterDirection.Input, null)
            {
                Value = KmlAltitudeType.NO_ALTITUDE
            };
            altitudeParameter.AddHostParameter(inputDataSourceParameter);
            altitudeParameter.AddUpdateHandler(UpdateAltitude);

            // The numeric filter limits the choice to number fields. The field is enabled only
            // when the altitude type is FIELD.
            var altitudeFieldParameter = new FieldSelector(Name, StringResourceDecoder.Decrypt("", 60831), ParameterType.Optional, ParameterDirection.Input)
            {
                Enabled = false
            };
            altitudeFieldParameter.AddFilters(FieldFilterBase.Numeric);
            altitudeFieldParameter.AddHostParameter(inputDataSourceParameter);
            altitudeFieldParameter.AddHostParameter(altitudeParameter);
            altitudeFieldParameter.AddUpdateHandler(UpdateAltitudeField);

            // Shares MinAltitudeValue as its lower bound and is enabled only for the VALUE
            // altitude type.
            var altitudeValueParameter = new DoubleValueParameter(Name, StringResourceDecoder.Decrypt("", 62176), ParameterType.Optional, ParameterDirection.Input)
            {
                Minimum = MinAltitudeValue,
                Enabled = false
            };
            altitudeValueParameter.AddHostParameter(altitudeParameter);
            altitudeValueParameter.AddUpdateHandler(UpdateAltitudeValue);

            // Defaults to RELATIVE_TO_GROUND. In Execute, any mode other than clamped or relative
            // becomes Absolute.
            var altitudeModeParameter = new EnumValueParameter<KmlAltitudeModeType>(Name, StringResourceDecoder.Decrypt("", 58415), ParameterType.Optional, ParameterDirection.Input, null)
            {
                Value = KmlAltitudeModeType.RELATIVE_TO_GROUND
            };
            altitudeModeParameter.AddHostParameter(altitudeParameter);
            altitudeModeParameter.AddUpdateHandler(UpdateAltitudeMode);

            // Defaults to meters. Execute maps METERS to LinearUnit.Meters and every other value
            // to Feet.
            var altitudeUnitsParameter = new EnumValueParameter<KmlAltitudeUnitsType>(Name, StringResourceDecoder.Decrypt("", 60013), ParameterType.Optional, ParameterDirection.Input, null)
            {
                Value = KmlAltitudeUnitsType.METERS
            };
            altitudeUnitsParameter.AddHostParameter(altitudeParameter);
            altitudeUnitsParameter.AddUpdateHandler(UpdateAltitudeUnits);

            // Hosted by the altitude type but given no update handler, so its Enabled state is
            // never changed in this class.
            var extrudeParameter = new EnumValueParameter<KmlExtrudeType>(Name, StringResourceDecoder.Decrypt("", 60763), ParameterType.Optional, ParameterDirection.Input, null)
            {
                Value = KmlExtrudeType.EXTRUDE
            };
            extrudeParameter.AddHostParameter(altitudeParameter);

            // Starts with no preset value. UpdateTimeType fills its options directly rather than
            // through ProcessEnumValueParameters.
            var timeTypeParameter = new EnumValueParameter<KmlTimeType>(Name, StringResourceDecoder.Decrypt("", 57641), ParameterType.Optional, ParameterDirection.Input, null);
            timeTypeParameter.AddHostParameter(inputDataSourceParameter);
            timeTypeParameter.AddUpdateHandler(UpdateTimeType);

            var startFieldParameter = new FieldSelector(Name, StringResourceDecoder.Decrypt("", 59193), ParameterType.Optional, ParameterDirection.Input)
            {
                Enabled = false
            };
            // The start field accepts only Date, DateOnly and TimestampOffset fields. The end
            // field below uses the same filter.
            startFieldParameter.AddFilters(new[] { Objects.Data.FieldType.Date, Objects.Data.FieldType.DateOnly, Objects.Data.FieldType.TimestampOffset });
            startFieldParameter.AddHostParameter(inputDataSourceParameter);
            startFieldParameter.AddHostParameter(timeTypeParameter);
            startFieldParameter.AddUpdateHandler(UpdateStartField);

            var endFieldParameter = new FieldSelector(Name, StringResourceDecoder.Decrypt("", 58015), ParameterType.Optional, ParameterDirection.Input)
            {
                Enabled = false
            };
            endFieldParameter.AddFilters(new[] { Objects.Data.FieldType.Date, Objects.Data.FieldType.DateOnly, Objects.Data.FieldType.TimestampOffset });
            endFieldParameter.AddHostParameter(inputDataSourceParameter);
            endFieldParameter.AddHostParameter(timeTypeParameter);
            endFieldParameter.AddUpdateHandler(UpdateEndField);

            return new NamedItemCollection
            {
                inputDataSourceParameter,
                outputFileParameter,
                labelByParameter,
                labelFieldParameter,
                labelPointLocationParameter,
                foldersTypeParameter,
                classFieldParameter,
                extractionBoundariesParameter,
                boundariesParameter,
                boundarySourceDataSourceParameter,
                altitudeParameter,
                altitudeFieldParameter,
                altitudeValueParameter,
                altitudeModeParameter,
                altitudeUnitsParameter,
                extrudeParameter,
                timeTypeParameter,
                startFieldParameter,
                endFieldParameter,
                imageFormatParameter
            };
        }

        private Task UpdateOutputFile()
        {
            var inputParameter = Parameters[StringResourceDecoder.Decrypt("", 57807)];
            var outputParameter = Parameters[StringResourceDecoder.Decrypt("", 59654)];
            return LayerSourceHelpers.DispatchAsync(Name, outputParameter, inputParameter, true, false);
        }

        /// <summary>
        /// Rebuilds the altitude options in display order. For example, if a feature source is
        /// present, LAYER goes in at index 1 and idx moves to 2, giving [NO_ALTITUDE, LAYER,
        /// VALUE]. A Z-enabled input then puts Z_COORDINATE at index 2, giving [NO_ALTITUDE, LAYER,
        /// Z_COORDINATE, VALUE]. Without a feature source the result would be [NO_ALTITUDE,
        /// Z_COORDINATE, VALUE].
        /// </summary>
        private async Task UpdateAltitude()
        {
            var inputLayersParameter = (SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 58320)];
            var constants = new List<KmlAltitudeType> { KmlAltitudeType.NO_ALTITUDE, KmlAltitudeType.VALUE };
            var idx = 1;
            // With an empty input list every optional type is offered, since
            // ProcessEnumValueParameters then ignores this list and uses all enum values anyway.
            if (inputLayersParameter.IsEmpty2 || inputLayersParameter.Entries.OfType<IFeatureSource>().Any())
                constants.Insert(idx++, KmlAltitudeType.LAYER);

            // ToFeatureSource and GetHasZ run inside QueuedTask.Run, the ArcGIS Pro worker thread
            // for SDK objects. The first insert happens before the await, so idx already reflects
            // it when the lambda runs.
            await QueuedTask.Run(() =>
            {
                if (inputLayersParameter.IsEmpty2 ||
                    inputLayersParameter.Entries.Select(ds => ds.ToFeatureSource()).Where(fs => fs != null).Any(fs => fs.GetHasZ()))
                    constants.Insert(idx, KmlAltitudeType.Z_COORDINATE);
            });

            // FIELD is appended last, and only when exactly one suitable field source is selected.
            ProcessEnumValueParameters(Parameters, StringResourceDecoder.Decrypt("", 62207), constants, KmlAltitudeType.FIELD);
        }

        /// <summary>
        /// The constant altitude value is editable only while the altitude type is VALUE.
        /// </summary>
        private Task UpdateAltitudeValue()
        {
            var altitude = ((EnumValueParameter<KmlAltitudeType>)Parameters[StringResourceDecoder.Decrypt("", 62462)]).Value;
            Parameters[StringResourceDecoder.Decrypt("", 58007)].Enabled = altitude == KmlAltitudeType.VALUE;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Altitude mode is disabled only for LAYER and left enabled for every other altitude type.
        /// UpdateAltitudeUnits below follows the same rule.
        /// </summary>
        private Task UpdateAltitudeMode()
        {
            var altitude = ((EnumValueParameter<KmlAltitudeType>)Parameters[StringResourceDecoder.Decrypt("", 57521)]).Value;
            Parameters[StringResourceDecoder.Decrypt("", 62870)].Enabled = altitude != KmlAltitudeType.LAYER;
            return Task.CompletedTask;
        }

        private Task UpdateAltitudeUnits()
        {
            var altitude = ((EnumValueParameter<KmlAltitudeType>)Parameters[StringResourceDecoder.Decrypt("", 58722)]).Value;
            Parameters[StringResourceDecoder.Decrypt("", 62885)].Enabled = altitude != KmlAltitudeType.LAYER;
            return Task.CompletedTask;
        }

        /// <summary>
        /// DONT_LABEL is always offered. LABEL_BY_LAYER is added when the list is empty or holds
        /// any IRowSource2, and LABEL_BY_FIELD may be appended by ProcessEnumValueParameters.
        /// </summary>
        private Task UpdateLabelBy()
        {
            var inputLayers = (SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 63608)];
            var constants = new List<KmlLabelByType> { KmlLabelByType.DONT_LABEL };
            if (inputLayers.IsEmpty2 || inputLayers.Entries.OfType<IRowSource2>().Any())
                constants.Add(KmlLabelByType.LABEL_BY_LAYER);

            ProcessEnumValueParameters(Parameters, StringResourceDecoder.Decrypt("", 63525), constants, KmlLabelByType.LABEL_BY_FIELD);
            // Set after the option list is rebuilt. Labeling stays usable while the list is empty
            // or contains at least one IFieldSource.
            Parameters[StringResourceDecoder.Decrypt("", 63525)].Enabled = inputLayers.IsEmpty2 || inputLayers.Entries.OfType<IFieldSource>().Any();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Enables the label field only for LABEL_BY_FIELD. Its other host, the input list, only
        /// triggers the recheck.
        /// </summary>
        private Task UpdateLabelField()
        {
            var labelFieldParameter = (FieldSelector)Parameters[StringResourceDecoder.Decrypt("", 63441)];
            var labelByParameter = (EnumValueParameter<KmlLabelByType>)Parameters[StringResourceDecoder.Decrypt("", 60682)];
            labelFieldParameter.Enabled = labelByParameter.Value == KmlLabelByType.LABEL_BY_FIELD;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Enables the class field only when the folder mode is BY_FIELD.
        /// </summary>
        private Task UpdateClassField()
        {
            var classFieldParameter = (FieldSelector)Parameters[StringResourceDecoder.Decrypt("", 57990)];
            var foldersTypeParameter = (EnumValueParameter<KmlFoldersType>)Parameters[StringResourceDecoder.Decrypt("", 61574)];
            classFieldParameter.Enabled = foldersTypeParameter.Value == KmlFoldersType.BY_FIELD;
            return Task.CompletedTask;
        }

        private Task UpdateAltitudeField()
        {
            var altitudeFieldParameter = (FieldSelector)Parameters[StringResourceDecoder.Decrypt("", 62194)];
            var altitudeParameter = (EnumValueParameter<KmlAltitudeType>)Parameters[StringResourceDecoder.Decrypt("", 63567)];
            altitudeFieldParameter.Enabled = altitudeParameter.Value == KmlAltitudeType.FIELD;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only DONT_CREATE_FOLDERS is fixed, and BY_FIELD comes from the single-source rule of
        /// ProcessEnumValueParameters. The parameter is then enabled only for zero or one entries,
        /// so two inputs disable folder grouping.
        /// </summary>
        private Task UpdateFoldersType()
        {
            ProcessEnumValueParameters(Parameters, StringResourceDecoder.Decrypt("", 58742), new[] { KmlFoldersType.DONT_CREATE_FOLDERS }, KmlFoldersType.BY_FIELD);
            var inputDataSourceParameter = (SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 60118)];
            Parameters[StringResourceDecoder.Decrypt("", 58742)].Enabled = inputDataSourceParameter.Entries.Count <= 1;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Computes whether label placement is relevant. It is off when nothing is labeled.
        /// </summary>
        private Task UpdateLabelPointsLocation()
        {
            var labelPointLocationParameter = Parameters[StringResourceDecoder.Decrypt("", 62918)];
            var inputDataSourceParameter = (SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 58912)];
            var labelByParameter = (EnumValueParameter<KmlLabelByType>)Parameters[StringResourceDecoder.Decrypt("", 58442)];
            var dataSources = inputDataSourceParameter.Entries;
            bool isEnabled;
            // When labeling is on, the parameter is enabled if there are no inputs yet or if any
            // geometry source is neither Point nor Multipoint. A list holding only point layers
            // leaves it disabled.
            if (labelByParameter.Value != KmlLabelByType.DONT_LABEL)
                isEnabled = inputDataSourceParameter.IsEmpty2 ||
                            dataSources.OfType<IGeometryDataSource>().Any(ds => !IsPoint(ds.ShapeType));
            else
                isEnabled = false;
            labelPointLocationParameter.Enabled = isEnabled;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Enables the envelope parameter only for the EXTENT boundary type.
        /// </summary>
        private Task UpdateExtent()
        {
            var boundariesParameter = Parameters[StringResourceDecoder.Decrypt("", 59126)];
            var boundariesType = ((EnumValueParameter<KmlExtractionBoundariesType>)Parameters[StringResourceDecoder.Decrypt("", 61159)]).Value;
            boundariesParameter.Enabled = boundariesType == KmlExtractionBoundariesType.EXTENT;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Enables the mask source list only for SELECTED_FEATURES.
        /// </summary>
        private Task UpdateMask()
        {
            var maskParameter = Parameters[StringResourceDecoder.Decrypt("", 61364)];
            var boundariesType = ((EnumValueParameter<KmlExtractionBoundariesType>)Parameters[StringResourceDecoder.Decrypt("", 61686)]).Value;
            maskParameter.Enabled = boundariesType == KmlExtractionBoundariesType.SELECTED_FEATURES;
            return Task.CompletedTask;
        }

        /// <summary>
        /// NO_TIME is always offered, and TIME_BY_LAYER is added for an empty list or any
        /// FeatureSource2.
        /// </summary>
        private Task UpdateTimeType()
        {
            var inputLayers = (SourceItemList)Parameters[StringResourceDecoder.Decrypt("", 62160)];
            var constants = new List<KmlTimeType> { KmlTimeType.NO_TIME };
            if (inputLayers.IsEmpty2 || inputLayers.Entries.OfType<FeatureSource2>().Any())
                constants.Add(KmlTimeType.TIME_BY_LAYER);
            // The field-based time types need exactly one FeatureSource2 or FeatureClassDataSource
            // entry. For example, two feature classes give a count of 2, so only NO_TIME and
            // TIME_BY_LAYER remain.
            if (inputLayers.IsEmpty2 ||
                inputLayers.Entries.Where(x => x is FeatureSource2 || x is FeatureClassDataSource).Count() == 1)
            {
                constants.Add(KmlTimeType.ONE_TIME_FIELD);
                constants.Add(KmlTimeType.TWO_TIME_FIELDS);
            }

            var timeTypeParameter = (EnumValueParameter<KmlTimeType>)Parameters[StringResourceDecoder.Decrypt("", 58858)];
            // The current value is passed along with the new option array.
            timeTypeParameter.SetValues(constants.ToArray(), timeTypeParameter.Value);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The start field is used by both field-based time types. The end field in UpdateEndField
        /// is enabled only for TWO_TIME_FIELDS.
        /// </summary>
        private Task UpdateStartField()
        {
            var timeType = ((EnumValueParameter<KmlTimeType>)Parameters[StringResourceDecoder.Decrypt("", 60233)]).Value;
            ((FieldSelector)Parameters[StringResourceDecoder.Decrypt("", 62509)]).Enabled = timeType is KmlTimeType.TWO_TIME_FIELDS or KmlTimeType.ONE_TIME_FIELD;
            return Task.CompletedTask;
        }

        private Task UpdateEndField()
        {
            var timeType = ((EnumValueParameter<KmlTimeType>)Parameters[StringResourceDecoder.Decrypt("", 61356)]).Value;
            ((FieldSelector)Parameters[StringResourceDecoder.Decrypt("", 58091)]).Enabled = timeType is KmlTimeType.TWO_TIME_FIELDS;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Shared option builder for the enum parameters whose last choice depends on fields. An
        /// empty input list offers every value of TEnum. Otherwise it offers constantList, plus
        /// fieldConstant at the end when the single-source rule below holds.
        /// </summary>
        private static void ProcessEnumValueParameters<TEnum>(IParameterCollection parameters,
                                                              string optionsParameterName,
                                                              IEnumerable<TEnum> constantList,
                                                              TEnum fieldConstant) where TEnum : struct, Enum
        {
            var inputDataSourceParameter = (SourceItemList)parameters[StringResourceDecoder.Decrypt("", 58486)];
            var optionsParameter = (EnumValueParameter<TEnum>)parameters[optionsParameterName];
            IEnumerable<TEnum> constants;
            if (inputDataSourceParameter.IsEmpty2)
            {
                constants = Enum.GetValues(typeof(TEnum)).Cast<TEnum>().ToArray();
            }
            else
            {
                // Only IFieldSource entries are counted, so entries of other kinds neither enable
                // nor block the field option.
                var fieldSources = inputDataSourceParameter.Entries.OfType<IFieldSource>().ToList();
                var fieldSource = fieldSources.FirstOrDefault();
                // True only for exactly one field source that is either a row source on an
                // IFeatureDataLayer or a table source backed by a FeatureClass. For example, one
                // feature layer gives true, while one feature layer plus one table gives a count
                // of 2 and therefore false.
                var hasFields = fieldSources.Count == 1 &&
                                (fieldSource is IRowSource2 rowSource && rowSource.Layer is IFeatureDataLayer ||
                                 fieldSource is TableDataSource tableSource && tableSource.Dataset is FeatureClass);
                constants = hasFields
                    ? constantList.Concat(ObjectExtensions.ToSingleSequence(fieldConstant))
                    : constantList;
            }

            optionsParameter.SetValues(constants.ToArray(), optionsParameter.Value);
        }

        /// <summary>
        /// Checks two parameters. For the input list, each entry is checked for a known spatial
        /// reference. For the envelope, the extent must be usable when EXTENT is chosen. Other
        /// parameters pass through with the result unchanged.
        /// </summary>
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            // Yields first, so the rest of the method runs as a continuation instead of
            // synchronously inside the caller's call.
            await Task.Yield();
            var name = param.Name;
            if (name == StringResourceDecoder.Decrypt("", 62092))
            {
                var inputParameter = (SourceItemList)param;
                if (!inputParameter.IsEmpty2)
                {
                    // Errors are recorded per entry through the identifier-keyed result set rather
                    // than on the parameter as a whole.
                    var validationResults = result as IValidationResultSet<string>;
                    var dsLayers = inputParameter.Entries.ToArray();
                    foreach (var ds in dsLayers)
                    {
                        // Entries that already carry an error are skipped, and each case below
                        // adds at most one error. A single pass therefore never stacks spatial
                        // reference errors on one entry.
                        if (validationResults[ds.Identifier].HasErrors)
                            continue;

                        // Type patterns are tried in order and the first match wins, so an entry
                        // that is both IRowSource2 and IFeatureSource receives only the row-source
                        // check.
                        switch (ds)
                        {
                            case IRowSource2 rowSource:
                            {
                                var layer = rowSource.Layer;
                                // A missing layer, or one that is not a FeatureLayer, yields a
                                // null spatial reference. The null-coalescing test then treats it
                                // as unknown and reports the error.
                                var featureLayer = layer == null ? null : MapMemberExtensions.ToMapMember<FeatureLayer>(layer);
                                var spatialRef = featureLayer?.GetSpatialReference();
                                if ((spatialRef?.IsUnknown ?? true))
                                    validationResults[ds.Identifier].AddError(Properties.Resources.ErrorKmlMissingSpatialReference, ErrorSeverity.High);
                                break;
                            }
                            case IFeatureSource layerSource:
                            {
                                var spatialRef = EnvelopeExtractor.Unwrap<BasicRasterLayer>(layerSource.Layer).GetSpatialReference();
                                // A spatial reference that can be read is cached as XML under the
                                // entry's identifier. When a later pass cannot read one, the
                                // spatial reference is rebuilt from that cached XML instead of
                                // being reported at once.
                                if (spatialRef != null)
                                    _dataSourcePathSpatialRefXml[ds.Identifier] = spatialRef.ToXml();
                                else if (_dataSourcePathSpatialRefXml.TryGetValue(ds.Identifier, out var xml))
                                    spatialRef = SpatialReferenceBuilder.FromXml(xml);

                                if ((spatialRef?.IsUnknown ?? true))
                                    validationResults[ds.Identifier].AddError(Properties.Resources.ErrorKmlMissingSpatialReference, ErrorSeverity.High);
                                break;
                            }
                            // Only tables backed by a FeatureClass are checked. Plain tables pass
                            // without a spatial reference.
                            case TableDataSource tableSource:
                            {
                                if (tableSource.Dataset is FeatureClass featureClass &&
                                    (featureClass.GetDefinition().GetSpatialReference()?.IsUnknown ?? true))
                                    validationResults[ds.Identifier].AddError(Properties.Resources.ErrorKmlMissingSpatialReference, ErrorSeverity.High);
                                break;
                            }
                            // Only raster datasets are checked here. Other dataset kinds, and any
                            // entry matching none of the cases, get no spatial reference check.
                            case DatasetDataSource datasetSource:
                            {
                                if (datasetSource.Dataset is RasterDataset rasterDataset &&
                                    (rasterDataset.GetDefinition().GetSpatialReference()?.IsUnknown ?? true))
                                    validationResults[ds.Identifier].AddError(Properties.Resources.ErrorKmlMissingSpatialReference, ErrorSeverity.High);
                                break;
                            }
                        }
                    }
                }
            }
            else if (name == StringResourceDecoder.Decrypt("", 61326))
            {
                var boundariesType = ((EnumValueParameter<KmlExtractionBoundariesType>)Parameters[StringResourceDecoder.Decrypt("", 61941)]).Value;
                if (boundariesType == KmlExtractionBoundariesType.EXTENT)
                {
                    var mapExtent = EnvelopeExtractor.Unwrap<Envelope>(((EnvelopeParameter)param).Extent);
                    // The minimum size is the envelope's XY tolerance, or 1E-10 when it has no
                    // spatial reference or tolerance.
                    double? tolerance = mapExtent?.SpatialReference?.XYTolerance;
                    var minSize = tolerance.GetValueOrDefault(1E-10);
                    // Rejects a null or empty envelope, and one narrower or shorter than that
                    // minimum. For example, with a tolerance of 0.001 a width of 0.0005 fails.
                    if (mapExtent is null || mapExtent.IsEmpty || mapExtent.Width < minSize || mapExtent.Height < minSize)
                        result.AddError(Properties.Resources.ErrorUnparsableMapExtent, ErrorSeverity.High);
                }
            }

            return result;
        }

        /// <summary>
        /// Multipoint counts as point geometry. Such sources do not by themselves enable label
        /// placement.
        /// </summary>
        private static bool IsPoint(Objects.Geometry.GeometryType geometryType)
        {
            return geometryType == Objects.Geometry.GeometryType.Point || geometryType == Objects.Geometry.GeometryType.Multipoint;
        }

        #endregion

        #region Executions

        /// <summary>
        /// Runs the export. It first builds the layer and dataset descriptors and resolves the
        /// selection flags. It then reads every parameter, settles the boundary geometry and
        /// assembles ExportOptions2. Finally it records statistics and runs LayerCounter on the
        /// worker thread.
        /// </summary>
        public override async Task Execute(IParameterCollection parameters,
                                           ICancelTracker trackCancel = null,
                                           OptionSet options = null,
                                           IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[StringResourceDecoder.Decrypt("", 58273)];
            var dataSources = inputDataSourceParameter.Entries;
            // The ToArray call inside QueuedTask.Run forces the Select to run there, where layer
            // names and dataset names are read. A lazy sequence would run later on whichever
            // thread enumerated it.
            var objects = await QueuedTask.Run(() => dataSources.Select(ds =>
            {
                switch (ds)
                {
                    case IFeatureSource layerSource:
                    {
                        var layer = EnvelopeExtractor.Unwrap<Layer>(layerSource.Layer);
                        return new LayerDatasetInfo { Name = layer.Name, Layer = layer };
                    }
                    case DatasetDataSource datasetSource:
                    {
                        var dataset = datasetSource.Dataset;
                        return new LayerDatasetInfo { Name = dataset.GetName(), Dataset = dataset };
                    }
                }

                // Entries that are neither feature sources nor dataset sources become null and are
                // filtered out, so objects can be shorter than dataSources.
                return null;
            }).Where(x => x != null).ToArray());

            // Selection is requested by the run options or by the list's own UseSelection. It is
            // then kept only if HasSelection reports an actual selection, so an empty selection
            // exports everything. The mask flag below works the same way.
            var useSelection = (options?.Enabled ?? false) || inputDataSourceParameter.UseSelection;
            if (useSelection)
                useSelection = await inputDataSourceParameter.HasSelection.GetValueAsync();

            var outputFileParameter = (OutputFileParameter)parameters[StringResourceDecoder.Decrypt("", 58475)];
            var altitudeParameter = (EnumValueParameter<KmlAltitudeType>)parameters[StringResourceDecoder.Decrypt("", 62436)];
            var altitude = altitudeParameter.Value;
            var altitudeFieldParameter = (FieldSelector)parameters[StringResourceDecoder.Decrypt("", 61245)];
            var altitudeValueParameter = (DoubleValueParameter)parameters[StringResourceDecoder.Decrypt("", 61342)];
            var altitudeUnitsParameter = (EnumValueParameter<KmlAltitudeUnitsType>)parameters[StringResourceDecoder.Decrypt("", 63608)];
            var altitudeUnits = altitudeUnitsParameter.Value;
            var altitudeModeParameter = (EnumValueParameter<KmlAltitudeModeType>)parameters[StringResourceDecoder.Decrypt("", 61099)];
            var altitudeMode = altitudeModeParameter.Value;
            var labelByParameter = (EnumValueParameter<KmlLabelByType>)parameters[StringResourceDecoder.Decrypt("", 63118)];
            // An empty label or folder parameter falls back to DONT_LABEL or DONT_CREATE_FOLDERS,
            // so later comparisons never read an unset value.
            var labelBy = !labelByParameter.IsEmpty2 ? labelByParameter.Value : KmlLabelByType.DONT_LABEL;
            var labelFieldParameter = (FieldSelector)parameters[StringResourceDecoder.Decrypt("", 57795)];
            var labelPointLocationParameter = (EnumValueParameter<KmlLabelPointLocation>)parameters[StringResourceDecoder.Decrypt("", 59436)];
            var foldersTypeParameter = (EnumValueParameter<KmlFoldersType>)parameters[StringResourceDecoder.Decrypt("", 60445)];
            var foldersType = !foldersTypeParameter.IsEmpty2 ? foldersTypeParameter.Value : KmlFoldersType.DONT_CREATE_FOLDERS;
            var classFieldParameter = (FieldSelector)parameters[StringResourceDecoder.Decrypt("", 63713)];
            var extractionBoundariesParameter = (EnumValueParameter<KmlExtractionBoundariesType>)parameters[StringResourceDecoder.Decrypt("", 60168)];
            var boundariesType = extractionBoundariesParameter.Value;
            var maskDataSourceParameter = (SourceItemList)parameters[StringResourceDecoder.Decrypt("", 62120)];
            var useMaskSelection = (options?.Enabled ?? false) || maskDataSourceParameter.UseSelection;
            if (useMaskSelection)
                useMaskSelection = await maskDataSourceParameter.HasSelection.GetValueAsync();
            var timeTypeParameter = (EnumValueParameter<KmlTimeType>)parameters[StringResourceDecoder.Decrypt("", 59830)];
            var startFieldParameter = (FieldSelector)parameters[StringResourceDecoder.Decrypt("", 62108)];
            var endFieldParameter = (FieldSelector)parameters[StringResourceDecoder.Decrypt("", 57819)];
            var imageFormatParameter = (EnumValueParameter<KmlImageType>)parameters[StringResourceDecoder.Decrypt("", 60190)];
            var imageType = imageFormatParameter.Value;
            var extrudeParameter = (EnumValueParameter<KmlExtrudeType>)parameters[StringResourceDecoder.Decrypt("", 61650)];
            var extrudeType = extrudeParameter.Value;

            // A null result means no bound was given: NO_BOUNDARIES, a null envelope, or a mask
            // that did not yield a polygon. In each case the union of the input extents is used
            // instead.
            var boundaries = await ConstructBoundaries(parameters, useMaskSelection, trackCancel, options);
            if (boundaries is null)
            {
                var envelopes = new List<IEnvelope>(dataSources.Count);
                foreach (var dataSource in dataSources)
                {
                    // Feature sources report their extent with the selection applied when
                    // useSelection is set. Other sources go through SourceExtent, and null extents
                    // are dropped.
                    var envelope = dataSource.ToFeatureSource() is FeatureSource featureSource
                        ? EnvelopeJsonSerializer.FromEnvelope(await featureSource.GetExtentAsync(useSelection))
                        : await SourceExtent.GetExtentAsync(new[] { dataSource }, null);
                    if (envelope != null)
                        envelopes.Add(envelope);
                }

                // The combined extent is built in the active map's spatial reference, or in WGS84
                // when no map view is active.
                var mapSpatialReference = MapView.Active?.Map?.SpatialReference ?? SpatialReferences.WGS84;
                var commonExtent = EnvelopeBuilderEx.CreateEnvelope(0d, 0d, 0d, 0d, mapSpatialReference);
                boundaries = await QueuedTask.Run(() =>
                {
                    // Empty envelopes and those without a known spatial reference are skipped. The
                    // others are projected when their spatial reference differs from the map's,
                    // then unioned one by one into commonExtent.
                    foreach (var envelope in envelopes.Select(e => EnvelopeExtractor.Unwrap<Envelope>(e))
                                                      .Where(e => !e.IsEmpty && !(e.SpatialReference?.IsUnknown ?? true)))
                    {
                        var extent = envelope;
                        if (extent.SpatialReference != mapSpatialReference)
                            extent = GeometryExtensions.ProjectTo(extent, mapSpatialReference);
                        commonExtent = commonExtent.Union(extent);
                    }

                    return commonExtent;
                });
            }

            var hasNonPointSources = dataSources.OfType<IGeometryDataSource>().Any(ds => !IsPoint(ds.ShapeType));
            // The UI choices are mapped onto export settings. Folders by field need both BY_FIELD
            // and a non-empty class field. LABEL_BY_FIELD selects SortBy.ByField and every other
            // mode ByValue. A null altitude value becomes 0. The label point location is cast by
            // numeric value, so KmlLabelPointLocation members must line up with SortDirectionKind.
            var kmlOptions = new ExportOptions2
            {
                ExportName = outputFileParameter.FullName,
                Options = new KmlExportSettings
                {
                    AltitudeType = altitude,
                    CreateLabels = labelBy != KmlLabelByType.DONT_LABEL,
                    LabelingType = labelBy == KmlLabelByType.LABEL_BY_FIELD ? SortBy.ByField : SortBy.ByValue,
                    CreateFoldersByField = foldersType == KmlFoldersType.BY_FIELD && !string.IsNullOrEmpty(classFieldParameter.SelectedFieldName),
                    UseBound = boundariesType != KmlExtractionBoundariesType.NO_BOUNDARIES,
                    BySelection = useSelection,
                    LabelField = labelFieldParameter.SelectedFieldName,
                    ClassField = classFieldParameter.SelectedFieldName,
                    ImageFormat = imageType == KmlImageType.PNG ? KmlImgFormat.Png : KmlImgFormat.Jpeg
                },
                Layout = new AltitudeOptions
                {
                    AltitudeType = altitude,
                    AltitudeField = altitudeFieldParameter.SelectedFieldName,
                    AltitudeValue = altitudeValueParameter.Value.GetValueOrDefault(),
                    AltitudeUnit = altitudeUnits == KmlAltitudeUnitsType.METERS ? LinearUnit.Meters : LinearUnit.Feet,
                    AltitudeMode = altitudeMode switch
                    {
                        KmlAltitudeModeType.CLAMPED_TO_GROUND => KmlAltitudeMode.ClampToGround,
                        KmlAltitudeModeType.RELATIVE_TO_GROUND => KmlAltitudeMode.RelativeToGround,
                        _ => KmlAltitudeMode.Absolute
                    },
                    Extrude = extrudeType == KmlExtrudeType.EXTRUDE
                },
                Resolution = new PlacementOptions
                {
                    Location = (SortDirectionKind)labelPointLocationParameter.Value
                },
                Destination = new TimeOptions
                {
                    Type = timeTypeParameter.Value,
                    BeginValue = startFieldParameter.SelectedFieldName,
                    EndValue = endFieldParameter.SelectedFieldName
                }
            };

            // Input and mask row counts and datastore types are gathered on the worker thread.
            // Mask statistics are recorded only when the boundary comes from selected features.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
                if (boundariesType == KmlExtractionBoundariesType.SELECTED_FEATURES)
                {
                    ParameterStatistics.SetMaskDatastoreType(maskDataSourceParameter, Name);
                    ParameterStatistics.SetMaskRowsCount(maskDataSourceParameter, Name, useMaskSelection);
                }
            });

            // The remaining statistics only read parameter values and are set on the calling
            // thread. Extrude is stored as a bool rather than as its enum.
            ParameterStatistics.SetOutputDatastoreType(outputFileParameter, Name);
            ParameterStatistics.SetEnumValue<KmlLabelByType>(labelByParameter, Name, StatisticsPropertyType.Labeling);
            ParameterStatistics.SetEnumValue<KmlLabelPointLocation>(labelPointLocationParameter, Name, StatisticsPropertyType.LabelPointsLocation);
            ParameterStatistics.SetEnumValue<KmlFoldersType>(foldersTypeParameter, Name, StatisticsPropertyType.Folders);
            ParameterStatistics.SetEnumValue<KmlExtractionBoundariesType>(extractionBoundariesParameter, Name, StatisticsPropertyType.Boundaries);
            ParameterStatistics.SetEnumValue<KmlAltitudeType>(altitudeParameter, Name, StatisticsPropertyType.Altitude);
            ParameterStatistics.SetEnumValue<KmlAltitudeModeType>(altitudeModeParameter, Name, StatisticsPropertyType.AltitudeMode);
            ParameterStatistics.SetEnumValue<KmlAltitudeUnitsType>(altitudeUnitsParameter, Name, StatisticsPropertyType.AltitudeUnits);
            StatisticsManager.SetValue(Name, StatisticsPropertyType.Extrude, extrudeType == KmlExtrudeType.EXTRUDE);
            ParameterStatistics.SetEnumValue<KmlTimeType>(timeTypeParameter, Name, StatisticsPropertyType.Time);
            ParameterStatistics.SetEnumValue<KmlImageType>(imageFormatParameter, Name, StatisticsPropertyType.RasterFormat);

            // LayerCounter is created and disposed inside QueuedTask.Run, so the export and its
            // cleanup both run on the worker thread.
            await QueuedTask.Run(async () =>
            {
                using var exporter = new LayerCounter(kmlOptions, boundaries, objects);
                await exporter.ExecuteAsync(trackCancel);
                if (messages != null)
                {
                    // Each entry in exporter.Messages is reported as a layer that was not
                    // exported. For example, with 3 inputs, 3 messages add one error, while 1
                    // message adds one warning naming that layer. Nothing is reported when
                    // messages is null.
                    if (dataSources.Count == exporter.Messages.Count)
                    {
                        messages.AddError(Properties.Resources.ErrorKmlNoLayersExported);
                    }
                    else if (exporter.Messages.Count > 0)
                    {
                        foreach (var layerName in exporter.Messages)
                            messages.AddWarning(string.Format(Properties.Resources.WarningKmlLayerNotExported, layerName));
                    }
                }
            });
        }

        /// <summary>
        /// Returns the boundary geometry for the chosen type. NO_BOUNDARIES, unrecognized values
        /// and an envelope parameter without an extent return null, and Execute then substitutes
        /// the combined input extent.
        /// </summary>
        private static async Task<ArcGIS.Core.Geometry.Geometry> ConstructBoundaries(IParameterCollection parameters,
                                                                                    bool useMaskSelection,
                                                                                    ICancelTracker trackCancel = null,
                                                                                    OptionSet options = null)
        {
            var boundariesType = ((EnumValueParameter<KmlExtractionBoundariesType>)parameters[StringResourceDecoder.Decrypt("", 58341)]).Value;
            switch (boundariesType)
            {
                case KmlExtractionBoundariesType.NO_BOUNDARIES:
                    return null;

                case KmlExtractionBoundariesType.EXTENT:
                    var envelope = ((EnvelopeParameter)parameters[StringResourceDecoder.Decrypt("", 60056)]).Extent;
                    return envelope == null ? null : EnvelopeExtractor.Unwrap<Envelope>(envelope);

                // Passes the mask list and its resolved selection flag through to the polygon
                // query.
                case KmlExtractionBoundariesType.SELECTED_FEATURES:
                    return await GetBoundariesByFeatures((SourceItemList)parameters[StringResourceDecoder.Decrypt("", 62820)],
                                                         useMaskSelection,
                                                         trackCancel,
                                                         options);

                default:
                    return null;
            }
        }

        private static async Task<ArcGIS.Core.Geometry.Geometry> GetBoundariesByFeatures(SourceItemList maskDataSourceParameter,
                                                                                        bool useMaskSelection,
                                                                                        ICancelTracker trackCancel = null,
                                                                                        OptionSet options = null)
        {
            // Throws ArgumentNullException when the mask list is null, instead of failing later on
            // FirstEntry.
            ArgumentNullException.ThrowIfNull(maskDataSourceParameter, StringResourceDecoder.Decrypt("", 57603));
            // Only the first mask entry is used, even if the list holds more.
            var maskFeatureSource = maskDataSourceParameter.FirstEntry.ToFeatureSource();
            // The queried geometry runs on the worker thread, and anything that is not a Polygon
            // becomes null.
            return await QueuedTask.Run(() => GeometryExtensions.QueryGeometry(maskFeatureSource, useMaskSelection, null) as Polygon);
        }

        #endregion

        /// <summary>
        /// Copies ten current dialog values into the customizable properties, in the same set that
        /// LoadParametersState restores.
        /// </summary>
        public override void SaveParametersState()
        {
            var imageFormatParameter = (EnumValueParameter<KmlImageType>)Parameters[StringResourceDecoder.Decrypt("", 62580)];
            ImageFormat = imageFormatParameter.Value;

            var labelByParameter = (EnumValueParameter<KmlLabelByType>)Parameters[StringResourceDecoder.Decrypt("", 60729)];
            LabelBy = labelByParameter.Value;

            var labelPointLocationParameter = (EnumValueParameter<KmlLabelPointLocation>)Parameters[StringResourceDecoder.Decrypt("", 59134)];
            LabelPointLocation = labelPointLocationParameter.Value;

            var foldersTypeParameter = (EnumValueParameter<KmlFoldersType>)Parameters[StringResourceDecoder.Decrypt("", 63584)];
            FoldersType = foldersTypeParameter.Value;

            var boundariesTypeParameter = (EnumValueParameter<KmlExtractionBoundariesType>)Parameters[StringResourceDecoder.Decrypt("", 63598)];
            ExtractionBoundariesType = boundariesTypeParameter.Value;

            var altitudeParameter = (EnumValueParameter<KmlAltitudeType>)Parameters[StringResourceDecoder.Decrypt("", 59825)];
            Altitude = altitudeParameter.Value;

            var altitudeValueParameter = (DoubleValueParameter)Parameters[StringResourceDecoder.Decrypt("", 62877)];
            // A null altitude value is stored as 0.
            AltitudeValue = altitudeValueParameter.Value.GetValueOrDefault();

            var altitudeModeParameter = (EnumValueParameter<KmlAltitudeModeType>)Parameters[StringResourceDecoder.Decrypt("", 63275)];
            AltitudeMode = altitudeModeParameter.Value;

            var altitudeUnitsParameter = (EnumValueParameter<KmlAltitudeUnitsType>)Parameters[StringResourceDecoder.Decrypt("", 59959)];
            AltitudeUnits = altitudeUnitsParameter.Value;

            var extrudeParameter = (EnumValueParameter<KmlExtrudeType>)Parameters[StringResourceDecoder.Decrypt("", 61760)];
            // Any value other than EXTRUDE is saved as false.
            Extrude = extrudeParameter.Value == KmlExtrudeType.EXTRUDE;
        }

        /// <summary>
        /// Writes each stored property back to the parameter read under its key. Extrude is turned
        /// back into EXTRUDE or DONT_EXTRUDE.
        /// </summary>
        public override void LoadParametersState()
        {
            ((EnumValueParameter<KmlImageType>)Parameters[StringResourceDecoder.Decrypt("", 60649)]).Value = ImageFormat;
            ((EnumValueParameter<KmlLabelByType>)Parameters[StringResourceDecoder.Decrypt("", 60252)]).Value = LabelBy;
            ((EnumValueParameter<KmlLabelPointLocation>)Parameters[StringResourceDecoder.Decrypt("", 62858)]).Value = LabelPointLocation;
            ((EnumValueParameter<KmlFoldersType>)Parameters[StringResourceDecoder.Decrypt("", 61109)]).Value = FoldersType;
            ((EnumValueParameter<KmlExtractionBoundariesType>)Parameters[StringResourceDecoder.Decrypt("", 62097)]).Value = ExtractionBoundariesType;
            ((EnumValueParameter<KmlAltitudeType>)Parameters[StringResourceDecoder.Decrypt("", 60007)]).Value = Altitude;
            ((DoubleValueParameter)Parameters[StringResourceDecoder.Decrypt("", 58093)]).Value = AltitudeValue;
            ((EnumValueParameter<KmlAltitudeModeType>)Parameters[StringResourceDecoder.Decrypt("", 62451)]).Value = AltitudeMode;
            ((EnumValueParameter<KmlAltitudeUnitsType>)Parameters[StringResourceDecoder.Decrypt("", 57752)]).Value = AltitudeUnits;
            ((EnumValueParameter<KmlExtrudeType>)Parameters[StringResourceDecoder.Decrypt("", 60959)]).Value = Extrude ? KmlExtrudeType.EXTRUDE : KmlExtrudeType.DONT_EXTRUDE;
        }
    }
}
