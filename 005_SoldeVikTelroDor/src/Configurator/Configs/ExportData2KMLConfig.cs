/*
 * Describes the KML export settings as a page of persisted, grid-editable properties: image
 * format, labels, folders, boundaries, extrusion and altitude. Each property carries its storage
 * key, its default, and the resource keys for its display name, description and category. The
 * constructor only forwards the config manager to the base class. GetWrappedProperties starts from
 * the base property list and swaps two entries for constrained editors. The altitude value becomes
 * bounded to the range set by the two constants. The altitude mode becomes limited to a fixed list
 * of modes.
 */
using ArcGIS.Desktop.Framework.Controls;
using System.Collections.Generic;
using SoldeVik.TelroDor.Configurator.Configs.Base;
using System;
using System.ComponentModel;
using SoldeVik.TelroDor.Tools.Resources;
namespace SoldeVik.TelroDor.Configurator.Configs
{
    [DisplayName("Export Data to KML")]
    public sealed class ExportData2KMLConfig : TopConfig
    {
        private const string CategoryName = "ExportData2KMLConfig_Name";
        /// <summary>
        /// Lower and upper bounds for DefaultAltitudeValue; they are used only when
        /// GetWrappedProperties builds its editor.
        /// </summary>
        private const int MinAltitudeValue = 0;
        private const int MaxAltitudeValue = 800000;

        #region Constructors

        internal ExportData2KMLConfig(IConfigManager configManager)
            : base(configManager) { }

        #endregion

        #region Properties

        public override ConfigGroup Group
        {
            get { return ConfigGroup.Components; }
        }

        public override string Name
        {
            get { return Resource.ExportData2KMLConfig_Name; }
        }

        public override string ToolTip
        {
            get { return Resource.ExportData2KMLConfig_Description; }
        }

        public override string Message
        {
            get { return Resource.ExportData2KMLConfig_Message; }
        }

        /// <summary>
        /// Help topic id for this page. The other configs use their own ids, so each one must stay
        /// distinct.
        /// </summary>
        public override int? GetHelpId()
        {
            return 10053;
        }

        #region Properties

        [Encode("imageFormat")]
        [DefaultValue(KmlImgFormat.Png)]
        [DisplayName(typeof(Resource), "ExportData2KMLConfig_KmlImageFormat_DisplayName")]
        [Description(typeof(Resource), "ExportData2KMLConfig_KmlImageFormat_Description")]
        [Category(typeof(Resource), "ExportData2KMLConfig_Name")]
        public KmlImgFormat KmlImageFormat { get; set; }

        [Encode("showLabels")]
        [DefaultValue(true)]
        [DisplayName(typeof(Resource), "ExportData2KMLConfig_ShowLabels_DisplayName")]
        [Description(typeof(Resource), "ExportData2KMLConfig_ShowLabels_Description")]
        [Category(typeof(Resource), "ExportData2KMLConfig_Name")]
        public bool ShowLabels { get; set; }

        [Encode("createFolders")]
        [DefaultValue(false)]
        [DisplayName(typeof(Resource), "ExportData2KMLConfig_CreateFolders_DisplayName")]
        [Description(typeof(Resource), "ExportData2KMLConfig_CreateFolders_Description")]
        [Category(typeof(Resource), "ExportData2KMLConfig_Name")]
        public bool CreateFolders { get; set; }

        [Encode("useBound")]
        [DefaultValue(true)]
        [DisplayName(typeof(Resource), "ExportData2KMLConfig_UseBoundaries_DisplayName")]
        [Description(typeof(Resource), "ExportData2KMLConfig_UseBoundaries_Description")]
        [Category(typeof(Resource), "ExportData2KMLConfig_Name")]
        public bool UseBoundaries { get; set; }

        [Encode("boundType")]
        [DefaultValue(ExportBound.Extent)]
        [DisplayName(typeof(Resource), "ExportData2KMLConfig_DefaultBoundaries_DisplayName")]
        [Description(typeof(Resource), "ExportData2KMLConfig_DefaultBoundaries_Description")]
        [Category(typeof(Resource), "ExportData2KMLConfig_Name")]
        public ExportBound DefaultBoundaries { get; set; }

        [Encode("extrude")]
        [DefaultValue(false)]
        [DisplayName(typeof(Resource), "ExportData2KMLConfig_Extrude_DisplayName")]
        [Description(typeof(Resource), "ExportData2KMLConfig_Extrude_Description")]
        [Category(typeof(Resource), "ExportData2KMLConfig_Name")]
        public bool Extrude { get; set; }

        [Encode("use3DView")]
        [DefaultValue(true)]
        [DisplayName(typeof(Resource), "ExportData2KMLConfig_Use3DView_DisplayName")]
        [Description(typeof(Resource), "ExportData2KMLConfig_Use3DView_Description")]
        [Category(typeof(Resource), "ExportData2KMLConfig_Name")]
        public bool Use3DView { get; set; }

        /// <summary>
        /// The storage key "extrudeByField" differs from the property name. Renaming the property
        /// must keep this key.
        /// </summary>
        [Encode("extrudeByField")]
        [DefaultValue(false)]
        [DisplayName(typeof(Resource), "ExportData2KMLConfig_GetAltitudeFromField_DisplayName")]
        [Description(typeof(Resource), "ExportData2KMLConfig_GetAltitudeFromField_Description")]
        [Category(typeof(Resource), "ExportData2KMLConfig_Name")]
        public bool GetAltitudeFromField { get; set; }

        /// <summary>
        /// The default of 2000 lies inside the 0 to 800000 range enforced by the editor.
        /// </summary>
        [Encode("extrudeValue")]
        [DefaultValue(2000)]
        [DisplayName(typeof(Resource), "ExportData2KMLConfig_DefaultAltitudeValue_DisplayName")]
        [Description(typeof(Resource), "ExportData2KMLConfig_DefaultAltitudeValue_Description")]
        [Category(typeof(Resource), "ExportData2KMLConfig_Name")]
        public int DefaultAltitudeValue { get; set; }

        [Encode("extrudeAltMode")]
        [DefaultValue(ExtrudeAltMode.RelativeToGround)]
        [DisplayName(typeof(Resource), "ExportData2KMLConfig_AltitudeMode_DisplayName")]
        [Description(typeof(Resource), "ExportData2KMLConfig_AltitudeMode_Description")]
        [Category(typeof(Resource), "ExportData2KMLConfig_Name")]
        public ExtrudeAltMode AltitudeMode { get; set; }

        [Encode("extrudeAltUnits")]
        [DefaultValue(ExtrudeAltUnits.Meters)]
        [DisplayName(typeof(Resource), "ExportData2KMLConfig_AltitudeUnits_DisplayName")]
        [Description(typeof(Resource), "ExportData2KMLConfig_AltitudeUnits_Description")]
        [Category(typeof(Resource), "ExportData2KMLConfig_Name")]
        public ExtrudeAltUnits AltitudeUnits { get; set; }

        /// <summary>
        /// Returns the base property list with two entries replaced in place, so the grid order is
        /// unchanged. Each replacement is looked up by property name, and a missing entry throws.
        /// Both properties must therefore stay in the list that GetProperties returns.
        /// </summary>
        public override List<PropertyDescriptor> GetWrappedProperties()
        {
            // These are the raw descriptors of this instance. They are the source for the
            // replacement descriptors built below.
            PropertyDescriptorCollection properties =
              TypeDescriptor.GetProperties(this);

            List<PropertyDescriptor> wrappers = this.GetProperties();
            // The index is -1 when no descriptor has the name DefaultAltitudeValue.
            int k = wrappers.FindIndex(pd => pd.GetName() == nameof(DefaultAltitudeValue));
            if (k == -1)
            {
                throw new Exception();
            }
            // Replaces slot k with a descriptor that has a min/max converter. It is built from the
            // current value and the bounds 0 and 800000.
            wrappers.Replace(k, properties.Find(
              PropHelper.GetPropertyName(() => this.DefaultAltitudeValue), false).
              GetConverter<ConfigMinMaxValuesConverter>(
              DefaultAltitudeValue, MinAltitudeValue, MaxAltitudeValue));

            // The variable k is reused for the second lookup. The AltitudeMode entry is located
            // the same way as the altitude value.
            k = wrappers.FindIndex(pd => pd.GetName() == nameof(AltitudeMode));
            if (k == -1)
            {
                throw new Exception();
            }
            // Offers exactly three modes in this order: ClampToGround, RelativeToGround, Absolute.
            // The current AltitudeMode is passed as the starting value.
            wrappers.Replace(k, properties.Find(
              PropHelper.GetPropertyName(() => this.AltitudeMode), false).
              GetConverter<ConfigListConverter<ExtrudeAltMode>>(
              AltitudeMode,
              new List<ExtrudeAltMode>
              {
                  ExtrudeAltMode.ClampToGround,
                  ExtrudeAltMode.RelativeToGround,
                  ExtrudeAltMode.Absolute
              }));

            // Every other descriptor is returned exactly as GetProperties supplied it.
            return wrappers;
        }

        #endregion
        #endregion
    }
}
