/*
 * Describes the KML import settings as persisted properties for the settings grid. These cover
 * whether results are added to the current map and the output storage type. They also cover
 * spatial index creation, limiting the import to the current data frame, keeping Z coordinates,
 * and keeping KML names and descriptions. Unlike the export page, it does not override
 * GetWrappedProperties, so every property uses the base editors.
 */
using SoldeVik.TelroDor.Configurator.Configs.Base;
using ArcGIS.Desktop.Framework.Controls;
using System.ComponentModel;
using SoldeVik.TelroDor.Tools.Resources;
namespace SoldeVik.TelroDor.Configurator.Configs
{
    [DisplayName("Import Data from KML")]
    public sealed class ImportDataFromKMLConfig : TopConfig
    {
        private const string CategoryName = "ImportDataFromKMLConfig_Name";

        #region Constructors

        internal ImportDataFromKMLConfig(IConfigManager configManager)
            : base(configManager) { }

        #endregion

        #region Properties

        public override ConfigGroup Group
        {
            get { return ConfigGroup.Components; }
        }

        public override string Name
        {
            get { return Resource.ImportDataFromKMLConfig_Name; }
        }

        public override string ToolTip
        {
            get { return Resource.ImportDataFromKMLConfig_Description; }
        }

        public override string Message
        {
            get { return Resource.ImportDataFromKMLConfig_Message; }
        }

        /// <summary>
        /// Help topic id for this page.
        /// </summary>
        public override int? GetHelpId()
        {
            return 10079;
        }

        #region Properties

        /// <summary>
        /// The display and description resources use the shared "Configs_" keys rather than
        /// page-specific ones. Their text therefore matches other pages that use those keys.
        /// </summary>
        [Encode("addDataToCurMap")]
        [DefaultValue(true)]
        [DisplayName(typeof(Resource), "Configs_AddToMap_DisplayName")]
        [Description(typeof(Resource), "Configs_AddToMap_Description")]
        [Category(typeof(Resource), "ImportDataFromKMLConfig_Name")]
        public bool AddToMap { get; set; }

        /// <summary>
        /// Defaults to the shapefile table type. The key "gxTableType" is the name stored for this
        /// choice.
        /// </summary>
        [Encode("gxTableType")]
        [DefaultValue(GxTableType.GxShapefileTableType)]
        [DisplayName(typeof(Resource), "Configs_OutputStorageType_DisplayName")]
        [Description(typeof(Resource), "Configs_OutputStorageType_Description")]
        [Category(typeof(Resource), "ImportDataFromKMLConfig_Name")]
        public GxTableType OutputStorageType { get; set; }

        [Encode("createSpatialIndex")]
        [DefaultValue(true)]
        [DisplayName(typeof(Resource), "Configs_CreateSpatialIndex_DisplayName")]
        [Description(typeof(Resource), "Configs_CreateSpatialIndex_Description")]
        [Category(typeof(Resource), "ImportDataFromKMLConfig_Name")]
        public bool CreateSpatialIndex { get; set; }

        /// <summary>
        /// The key "importCurrentDataframe" differs from the property name ImportWithinDataframe.
        /// Renaming the property must keep the key.
        /// </summary>
        [Encode("importCurrentDataframe")]
        [DefaultValue(false)]
        [DisplayName(typeof(Resource), "ImportDataFromKMLConfig_ImportWithinDataframe_DisplayName")]
        [Description(typeof(Resource), "ImportDataFromKMLConfig_ImportWithinDataframe_Description")]
        [Category(typeof(Resource), "ImportDataFromKMLConfig_Name")]
        public bool ImportWithinDataframe { get; set; }

        /// <summary>
        /// Off by default, and stored under "includeZ".
        /// </summary>
        [Encode("includeZ")]
        [DefaultValue(false)]
        [DisplayName(typeof(Resource), "ImportDataFromKMLConfig_IncludeZCoordinate_DisplayName")]
        [Description(typeof(Resource), "ImportDataFromKMLConfig_IncludeZCoordinate_Description")]
        [Category(typeof(Resource), "ImportDataFromKMLConfig_Name")]
        public bool IncludeZCoordinate { get; set; }

        /// <summary>
        /// The two attribute flags below both default to true. They are stored under separate
        /// "keepAttributes" keys.
        /// </summary>
        [Encode("keepAttributesName")]
        [DefaultValue(true)]
        [DisplayName(typeof(Resource), "ImportDataFromKMLConfig_KeepName_DisplayName")]
        [Description(typeof(Resource), "ImportDataFromKMLConfig_KeepName_Description")]
        [Category(typeof(Resource), "ImportDataFromKMLConfig_Name")]
        public bool KeepName { get; set; }

        [Encode("keepAttributesDescription")]
        [DefaultValue(true)]
        [DisplayName(typeof(Resource), "ImportDataFromKMLConfig_KeepDescription_DisplayName")]
        [Description(typeof(Resource), "ImportDataFromKMLConfig_KeepDescription_Description")]
        [Category(typeof(Resource), "ImportDataFromKMLConfig_Name")]
        public bool KeepDescription { get; set; }

        #endregion

        #endregion
    }
}
