/*
 * Holds the user-editable options for exporting data to KML, registered under the "Export Data to
 * KML" key in the Components group. Each option is a plain get/set property over a private field.
 * Each carries a RegistryValueName that gives its stored value name and a DefaultValue. It also
 * carries localized category, display name and description keys from Resource, and resName puts
 * all of them in one category. The getters and setters only hold values; nothing here acts on
 * them.
 */
using System;
using System.ComponentModel;

namespace SoldeVik.TelroDor.Internal
{
    using Resource = SoldeVik.TelroDor.Tools.Resources.Resource;
    using Configurator;
    using SoldeVik.TelroDor.Configurator.Configs;
    using SoldeVik.TelroDor.Tools.Resources;

    [RegistryKeyName("Export Data to KML")]
    internal sealed class ExportKmlConfig : ConfigItemBase
    {
        /// <summary>
        /// Resource key used as the category of every property below, so all export options share
        /// one localized heading.
        /// </summary>
        private const string resName = "ExportData2KMLConfig_Name";

        private const int minAlt = 0;
        private const int maxAlt = 800000;

        /// <summary>
        /// Fields start at their CLR defaults (false, 0 or the enum's zero value). The DefaultValue
        /// attributes below declare defaults but do not assign these fields by themselves.
        /// </summary>
        private KmlImgFormat imgFormat;
        private bool showLabels;
        private bool createFolders;

        private bool useBoundaries;
        private ExportBound boundaryType;

        private bool extrudeEnabled;
        private bool use3DView;
        private bool getAltitudeFromField;

        private int extrudeValue;
        private ExtrudeAltMode extrudeAltMode;
        private ExtrudeAltUnits extrudeAltUnits;

        internal ExportKmlConfig(IReportRegistry configurator)
            : base(configurator)
        { }

        public override ConfigGroup Group => ConfigGroup.Components;

        /// <summary>
        /// Name, ToolTip and Message are read from Resource on every access rather than cached in a
        /// field.
        /// </summary>
        public override string Name => Resource.ExportData2KMLConfig_Name;

        public override string ToolTip => Resource.ExportData2KMLConfig_Description;

        public override string Message => Resource.ExportData2KMLConfig_Message;

        /// <summary>
        /// Fixed ordering value; sibling configs return other constants, for example 10079 for KML
        /// import.
        /// </summary>
        public override int? GetOrder() => 10053;

        /// <summary>
        /// Declared default is the Png image format, stored as "imageFormat".
        /// </summary>
        [RegistryValueName("imageFormat")]
        [DefaultValue(KmlImgFormat.Png)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ExportData2KMLConfig_KmlImageFormat_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ExportData2KMLConfig_KmlImageFormat_Description")]
        public KmlImgFormat ImageFormat
        {
            get => imgFormat;
            set => imgFormat = value;
        }

        [RegistryValueName("showLabels")]
        [DefaultValue(true)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ExportData2KMLConfig_ShowLabels_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ExportData2KMLConfig_ShowLabels_Description")]
        public bool ShowLabels
        {
            get => showLabels;
            set => showLabels = value;
        }

        [RegistryValueName("createFolders")]
        [DefaultValue(false)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ExportData2KMLConfig_CreateFolders_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ExportData2KMLConfig_CreateFolders_Description")]
        public bool CreateFolders
        {
            get => createFolders;
            set => createFolders = value;
        }

        /// <summary>
        /// The stored name "useBound" differs from the C# name. CollectProperties records this
        /// attribute string, not the property name, as the entry Name, so renaming the property
        /// leaves the stored name unchanged.
        /// </summary>
        [RegistryValueName("useBound")]
        [DefaultValue(true)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ExportData2KMLConfig_UseBoundaries_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ExportData2KMLConfig_UseBoundaries_Description")]
        public bool UseBoundaries
        {
            get => useBoundaries;
            set => useBoundaries = value;
        }

        /// <summary>
        /// Declared default is ExportBound.Extent, stored under "boundType".
        /// </summary>
        [RegistryValueName("boundType")]
        [DefaultValue(ExportBound.Extent)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ExportData2KMLConfig_DefaultBoundaries_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ExportData2KMLConfig_DefaultBoundaries_Description")]
        public ExportBound BoundType
        {
            get => boundaryType;
            set => boundaryType = value;
        }

        [RegistryValueName("extrude")]
        [DefaultValue(false)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ExportData2KMLConfig_Extrude_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ExportData2KMLConfig_Extrude_Description")]
        public bool Extrude
        {
            get => extrudeEnabled;
            set => extrudeEnabled = value;
        }

        /// <summary>
        /// Declared default is true, unlike Extrude and ExtrudeByField, which default to false.
        /// </summary>
        [RegistryValueName("use3DView")]
        [DefaultValue(true)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ExportData2KMLConfig_Use3DView_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ExportData2KMLConfig_Use3DView_Description")]
        public bool Use3DView
        {
            get => use3DView;
            set => use3DView = value;
        }

        /// <summary>
        /// Stored as "extrudeByField", although the field is getAltitudeFromField and the display
        /// keys say GetAltitudeFromField. Only the attribute string matters for the stored name.
        /// </summary>
        [RegistryValueName("extrudeByField")]
        [DefaultValue(false)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ExportData2KMLConfig_GetAltitudeFromField_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ExportData2KMLConfig_GetAltitudeFromField_Description")]
        public bool ExtrudeByField
        {
            get => getAltitudeFromField;
            set => getAltitudeFromField = value;
        }

        /// <summary>
        /// Plain int with a declared default of 2000; the setter stores the value exactly as given.
        /// </summary>
        [RegistryValueName("extrudeValue")]
        [DefaultValue(2000)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ExportData2KMLConfig_DefaultAltitudeValue_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ExportData2KMLConfig_DefaultAltitudeValue_Description")]
        public int ExtrudeValue
        {
            get => extrudeValue;
            set => extrudeValue = value;
        }

        /// <summary>
        /// Together with AltitudeUnits, the declared default is RelativeToGround in Meters.
        /// </summary>
        [RegistryValueName("extrudeAltMode")]
        [DefaultValue(ExtrudeAltMode.RelativeToGround)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ExportData2KMLConfig_AltitudeMode_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ExportData2KMLConfig_AltitudeMode_Description")]
        public ExtrudeAltMode AltitudeMode
        {
            get => extrudeAltMode;
            set => extrudeAltMode = value;
        }

        [RegistryValueName("extrudeAltUnits")]
        [DefaultValue(ExtrudeAltUnits.Meters)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ExportData2KMLConfig_AltitudeUnits_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ExportData2KMLConfig_AltitudeUnits_Description")]
        public ExtrudeAltUnits AltitudeUnits
        {
            get => extrudeAltUnits;
            set => extrudeAltUnits = value;
        }

        private bool IsAltitudeModeProperty(PropertyDescriptor p) => string.Equals(p.Name, nameof(AltitudeMode));
    }
}
