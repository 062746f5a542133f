/*
 * Holds the options for importing data from KML, stored under the "Import Data from KML" key in
 * the Components group. Each option is a simple property over a private field. Each property is
 * tagged with a RegistryValueName for storage and a DefaultValue. It also has localized category,
 * name and description keys, and all share the category named by resName.
 */
using System.ComponentModel;

namespace SoldeVik.TelroDor.Internal
{
    using Resource = SoldeVik.TelroDor.Tools.Resources.Resource;
    using Configurator;
    using SoldeVik.TelroDor.Tools.Resources;

    [RegistryKeyName("Import Data from KML")]
    internal sealed class ImportKmlConfig : ConfigItemBase
    {
        /// <summary>
        /// Category key shared by every property in this class.
        /// </summary>
        private const string resName = "ImportDataFromKMLConfig_Name";

        private bool addDataToCurMap;
        /// <summary>
        /// Starts at the enum's zero value. The GxShapefileTableType default is only declared
        /// through the attribute.
        /// </summary>
        private GxTableType gxTableType;

        private bool createSpatialIndex;

        private bool importCurrentDataframe;

        private bool includeZ;

        private bool keepName;
        private bool keepDescription;

        internal ImportKmlConfig(IReportRegistry configurator)
            : base(configurator)
        { }

        public override ConfigGroup Group => ConfigGroup.Components;

        public override string Name => Resource.ImportDataFromKMLConfig_Name;

        public override string ToolTip => Resource.ImportDataFromKMLConfig_Description;

        public override string Message => Resource.ImportDataFromKMLConfig_Message;

        /// <summary>
        /// Fixed ordering value, distinct from the export config's 10053.
        /// </summary>
        public override int? GetOrder() => 10079;

        /// <summary>
        /// AddToCurrentMap, StorageType and CreateSpatialIndex take their display strings from
        /// shared Configs_ keys instead of ImportDataFromKMLConfig_ keys. Editing those resource
        /// strings therefore changes their text wherever else the same keys are used.
        /// </summary>
        [RegistryValueName("addDataToCurMap")]
        [DefaultValue(true)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "Configs_AddToMap_DisplayName")]
        [LocalizedDescription(typeof(Resource), "Configs_AddToMap_Description")]
        public bool AddToCurrentMap
        {
            get => addDataToCurMap;
            set => addDataToCurMap = value;
        }

        [RegistryValueName("gxTableType")]
        [DefaultValue(GxTableType.GxShapefileTableType)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "Configs_OutputStorageType_DisplayName")]
        [LocalizedDescription(typeof(Resource), "Configs_OutputStorageType_Description")]
        public GxTableType StorageType
        {
            get => gxTableType;
            set => gxTableType = value;
        }

        [RegistryValueName("createSpatialIndex")]
        [DefaultValue(true)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "Configs_CreateSpatialIndex_DisplayName")]
        [LocalizedDescription(typeof(Resource), "Configs_CreateSpatialIndex_Description")]
        public bool CreateSpatialIndex
        {
            get => createSpatialIndex;
            set => createSpatialIndex = value;
        }

        /// <summary>
        /// Declared default is false, unlike the three options above, which default to true.
        /// </summary>
        [RegistryValueName("importCurrentDataframe")]
        [DefaultValue(false)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ImportDataFromKMLConfig_ImportWithinDataframe_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ImportDataFromKMLConfig_ImportWithinDataframe_Description")]
        public bool ImportCurrentDataframe
        {
            get => importCurrentDataframe;
            set => importCurrentDataframe = value;
        }

        [RegistryValueName("includeZ")]
        [DefaultValue(false)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ImportDataFromKMLConfig_IncludeZCoordinate_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ImportDataFromKMLConfig_IncludeZCoordinate_Description")]
        public bool IncludeZ
        {
            get => includeZ;
            set => includeZ = value;
        }

        /// <summary>
        /// The stored name "keepAttributesName" matches neither the field keepName nor the display
        /// keys. Storage goes by the attribute string.
        /// </summary>
        [RegistryValueName("keepAttributesName")]
        [DefaultValue(true)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ImportDataFromKMLConfig_KeepName_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ImportDataFromKMLConfig_KeepName_Description")]
        public bool KeepAttributesName
        {
            get => keepName;
            set => keepName = value;
        }

        /// <summary>
        /// Likewise stored as "keepAttributesDescription", while the property is named
        /// KeepDescription.
        /// </summary>
        [RegistryValueName("keepAttributesDescription")]
        [DefaultValue(true)]
        [LocalizedCategory(typeof(Resource), resName)]
        [LocalizedDisplayName(typeof(Resource), "ImportDataFromKMLConfig_KeepDescription_DisplayName")]
        [LocalizedDescription(typeof(Resource), "ImportDataFromKMLConfig_KeepDescription_Description")]
        public bool KeepDescription
        {
            get => keepDescription;
            set => keepDescription = value;
        }
    }
}
