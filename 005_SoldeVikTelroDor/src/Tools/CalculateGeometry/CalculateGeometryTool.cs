/*
 * Declares the parameter names shared by every partial file, the customizable settings saved and
 * restored between uses, and the table of the five measures. ParametersStatisticsProperties drives
 * the fields parameter's choices, descriptions and default names. Each field-config class holds,
 * for one measure, whether it is selected and the field name to write. OnInitialize runs the
 * fields update once, so the offered measures match the input's geometry from the start.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.CalculateGeometry
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components)]
    public sealed partial class CalculateGeometryTool : ToolBase
    {
        /// <summary>
        /// Execute, validation, the update handlers and the state methods all find parameters by
        /// these names, so they must match the names given in ConstructParameters.
        /// </summary>
        private const string InputFeaturesParamName = "in_features";
        private const string FieldsParamName = "fields";
        private const string OutputUnitsParamName = "geo_units";
        private const string UnknownSpatialRefUnitsParamName = "unknown_sr_units";
        private const string OutputSpatialReferenceParamName = "spatial_ref";
        private const string MeasurementTypeParamName = "measurement_type";
        private const string OutputFeaturesParamName = "out_features";

        /// <summary>
        /// Hidden settings that SaveParametersState fills and LoadParametersState reads. They stay
        /// null until the first save.
        /// </summary>
        [CustomizableProperty(null, IsHidden = true)]
        public LengthFieldConfig LengthField { get; set; }

        [CustomizableProperty(null, IsHidden = true)]
        public PerimeterFieldConfig PerimeterField { get; set; }

        [CustomizableProperty(null, IsHidden = true)]
        public AreaFieldConfig AreaField { get; set; }

        [CustomizableProperty(null, IsHidden = true)]
        public AcresFieldConfig AcresField { get; set; }

        [CustomizableProperty(null, IsHidden = true)]
        public HectaresFieldConfig HectaresField { get; set; }

        /// <summary>
        /// SaveParametersState writes this from the output units parameter.
        /// </summary>
        [CustomizableProperty(typeof(Units), 0, IsHidden = true)]
        public Units DefaultOutputUnits { get; set; }

        [CustomizableProperty(typeof(MeasurementType), 0, IsHidden = true)]
        public MeasurementType MeasurementType { get; set; }

        /// <summary>
        /// Passed to GeometryFieldsOperation as UseUSSurveyAcre, with a default of false.
        /// </summary>
        [CustomizableProperty(false)]
        public bool USSurveyAcre { get; set; }

        /// <summary>
        /// Insertion order sets the default order of the five measures. Each entry pairs a default
        /// field name and the Double field type with two StatisticsPropertyType values, and the
        /// table is passed to ParameterStatistics.SetSelectedParameters in Execute.
        /// </summary>
        private static readonly Dictionary<GeometryParameter, StatisticsFieldSettings> ParametersStatisticsProperties = new()
        {
            {GeometryParameter.LENGTH, new StatisticsFieldSettings { DefaultFieldName = LengthDefaultFieldName, FieldType = FieldType.Double, FirstStatisticsType = StatisticsPropertyType.LengthSelected, SecondStatisticsType = StatisticsPropertyType.LengthFieldNameChanged }},
            {GeometryParameter.PERIMETER, new StatisticsFieldSettings { DefaultFieldName = PerimeterDefaultFieldName, FieldType = FieldType.Double, FirstStatisticsType = StatisticsPropertyType.PerimeterSelected, SecondStatisticsType = StatisticsPropertyType.PerimeterFieldNameChanged }},
            {GeometryParameter.AREA, new StatisticsFieldSettings { DefaultFieldName = AreaDefaultFieldName, FieldType = FieldType.Double, FirstStatisticsType = StatisticsPropertyType.AreaSelected, SecondStatisticsType = StatisticsPropertyType.AreaFieldNameChanged }},
            {GeometryParameter.ACRES, new StatisticsFieldSettings { DefaultFieldName = AcresDefaultFieldName, FieldType = FieldType.Double, FirstStatisticsType = StatisticsPropertyType.AcresSelected, SecondStatisticsType = StatisticsPropertyType.AcresFieldNameChanged }},
            {GeometryParameter.HECTARES, new StatisticsFieldSettings { DefaultFieldName = HectaresDefaultFieldName, FieldType = FieldType.Double, FirstStatisticsType = StatisticsPropertyType.HectaresSelected, SecondStatisticsType = StatisticsPropertyType.HectaresFieldNameChanged }},
        };

        /// <summary>
        /// These constants can be used above their declaration because they are compile-time
        /// values. The same names serve as attribute defaults in the config classes below.
        /// </summary>
        private const string LengthDefaultFieldName = "Length";
        private const string PerimeterDefaultFieldName = "Perimeter";
        private const string AreaDefaultFieldName = "Area";
        private const string AcresDefaultFieldName = "Acres";
        private const string HectaresDefaultFieldName = "Hectares";

        /// <summary>
        /// Per its attributes, each config class defaults to Add true with the measure's own
        /// default field name.
        /// </summary>
        public sealed class LengthFieldConfig
        {
            [CustomizableProperty(true)]
            public bool Add { get; set; }

            [CustomizableProperty(LengthDefaultFieldName)]
            public string FieldName { get; set; }
        }

        public sealed class PerimeterFieldConfig
        {
            [CustomizableProperty(true)]
            public bool Add { get; set; }

            [CustomizableProperty(PerimeterDefaultFieldName)]
            public string FieldName { get; set; }
        }

        public sealed class AreaFieldConfig
        {
            [CustomizableProperty(true)]
            public bool Add { get; set; }

            [CustomizableProperty(AreaDefaultFieldName)]
            public string FieldName { get; set; }
        }

        public sealed class AcresFieldConfig
        {
            [CustomizableProperty(true)]
            public bool Add { get; set; }

            [CustomizableProperty(AcresDefaultFieldName)]
            public string FieldName { get; set; }
        }

        public sealed class HectaresFieldConfig
        {
            [CustomizableProperty(true)]
            public bool Add { get; set; }

            [CustomizableProperty(HectaresDefaultFieldName)]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Fills the fields choices once at start-up, before any change to the input triggers the
        /// handler.
        /// </summary>
        protected override async Task OnInitialize()
        {
            await UpdateFieldsParameter();
        }
    }
}
