// Members of the resource class that its callers read and no designer file of the part holds; the resources are absent,
// so each returns what the part's resource manager gives for its name (null here).
namespace SoldeVik.TelroDor.Tools.Resources
{
    internal sealed partial class Resource
    {
        internal static global::System.Resources.ResourceManager ResourceManager => SoldeVik.TelroDor.Internal.ResourceManagerProvider.GetResourceManager();

        public static string Cols_Name => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Cols_Name), resourceCulture);
        public static string Configs_AddToMap_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Configs_AddToMap_Description), resourceCulture);
        public static string Configs_AddToMap_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Configs_AddToMap_DisplayName), resourceCulture);
        public static string Configs_CreateSpatialIndex_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Configs_CreateSpatialIndex_Description), resourceCulture);
        public static string Configs_CreateSpatialIndex_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Configs_CreateSpatialIndex_DisplayName), resourceCulture);
        public static string Configs_OutputStorageType_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Configs_OutputStorageType_Description), resourceCulture);
        public static string Configs_OutputStorageType_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Configs_OutputStorageType_DisplayName), resourceCulture);
        public static string CreateFishnetConfig_CellShape_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_CellShape_Description), resourceCulture);
        public static string CreateFishnetConfig_CellShape_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_CellShape_DisplayName), resourceCulture);
        public static string CreateFishnetConfig_Extent_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_Extent_Description), resourceCulture);
        public static string CreateFishnetConfig_Extent_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_Extent_DisplayName), resourceCulture);
        public static string CreateFishnetConfig_GridColumnConfig_AddIndex_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridColumnConfig_AddIndex_Description), resourceCulture);
        public static string CreateFishnetConfig_GridColumnConfig_Count_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridColumnConfig_Count_Description), resourceCulture);
        public static string CreateFishnetConfig_GridColumnConfig_IndexFieldName_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridColumnConfig_IndexFieldName_Description), resourceCulture);
        public static string CreateFishnetConfig_GridColumnConfig_IndexStyle_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridColumnConfig_IndexStyle_Description), resourceCulture);
        public static string CreateFishnetConfig_GridColumnConfig_IndexStyle_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridColumnConfig_IndexStyle_DisplayName), resourceCulture);
        public static string CreateFishnetConfig_GridColumnConfig_InvertIndex_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridColumnConfig_InvertIndex_Description), resourceCulture);
        public static string CreateFishnetConfig_GridColumnConfig_UseCount_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridColumnConfig_UseCount_Description), resourceCulture);
        public static string CreateFishnetConfig_GridColumns_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridColumns_Description), resourceCulture);
        public static string CreateFishnetConfig_GridColumns_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridColumns_DisplayName), resourceCulture);
        public static string CreateFishnetConfig_GridConfig_AddIndex_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridConfig_AddIndex_DisplayName), resourceCulture);
        public static string CreateFishnetConfig_GridConfig_Count_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridConfig_Count_DisplayName), resourceCulture);
        public static string CreateFishnetConfig_GridConfig_IndexFieldName_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridConfig_IndexFieldName_DisplayName), resourceCulture);
        public static string CreateFishnetConfig_GridConfig_InvertIndex_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridConfig_InvertIndex_DisplayName), resourceCulture);
        public static string CreateFishnetConfig_GridConfig_UseCount_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridConfig_UseCount_DisplayName), resourceCulture);
        public static string CreateFishnetConfig_GridRowConfig_AddIndex_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridRowConfig_AddIndex_Description), resourceCulture);
        public static string CreateFishnetConfig_GridRowConfig_Count_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridRowConfig_Count_Description), resourceCulture);
        public static string CreateFishnetConfig_GridRowConfig_IndexFieldName_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridRowConfig_IndexFieldName_Description), resourceCulture);
        public static string CreateFishnetConfig_GridRowConfig_IndexStyle_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridRowConfig_IndexStyle_Description), resourceCulture);
        public static string CreateFishnetConfig_GridRowConfig_IndexStyle_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridRowConfig_IndexStyle_DisplayName), resourceCulture);
        public static string CreateFishnetConfig_GridRowConfig_InvertIndex_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridRowConfig_InvertIndex_Description), resourceCulture);
        public static string CreateFishnetConfig_GridRowConfig_UseCount_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridRowConfig_UseCount_Description), resourceCulture);
        public static string CreateFishnetConfig_GridRows_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridRows_Description), resourceCulture);
        public static string CreateFishnetConfig_GridRows_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_GridRows_DisplayName), resourceCulture);
        public static string CreateFishnetConfig_Name => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_Name), resourceCulture);
        public static string CreateFishnetConfig_TransparentPolygons_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_TransparentPolygons_Description), resourceCulture);
        public static string CreateFishnetConfig_TransparentPolygons_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnetConfig_TransparentPolygons_DisplayName), resourceCulture);
        public static string CreateFishnet_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnet_DisplayName), resourceCulture);
        public static string CreateFishnet_Message => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnet_Message), resourceCulture);
        public static string CreateFishnet_ToolTip => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(CreateFishnet_ToolTip), resourceCulture);
        public static string Export2HtmlConfig_ExportDomainDescriptions_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Export2HtmlConfig_ExportDomainDescriptions_Description), resourceCulture);
        public static string Export2HtmlConfig_ExportDomainDescriptions_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Export2HtmlConfig_ExportDomainDescriptions_DisplayName), resourceCulture);
        public static string Export2HtmlConfig_ExportFieldAliases_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Export2HtmlConfig_ExportFieldAliases_Description), resourceCulture);
        public static string Export2HtmlConfig_ExportFieldAliases_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Export2HtmlConfig_ExportFieldAliases_DisplayName), resourceCulture);
        public static string Export2HtmlConfig_Name => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Export2HtmlConfig_Name), resourceCulture);
        public static string Export2HtmlConfig_OpenFileAfterCreation_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Export2HtmlConfig_OpenFileAfterCreation_Description), resourceCulture);
        public static string Export2HtmlConfig_OpenFileAfterCreation_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Export2HtmlConfig_OpenFileAfterCreation_DisplayName), resourceCulture);
        public static string Export2HtmlConfig_TemplateIndex_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Export2HtmlConfig_TemplateIndex_Description), resourceCulture);
        public static string Export2HtmlConfig_TemplateIndex_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Export2HtmlConfig_TemplateIndex_DisplayName), resourceCulture);
        public static string Export2Html_DisplayName => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Export2Html_DisplayName), resourceCulture);
        public static string Export2Html_Message => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Export2Html_Message), resourceCulture);
        public static string Export2Html_ToolTip => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Export2Html_ToolTip), resourceCulture);
        public static string ExportData2KMLConfig_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(ExportData2KMLConfig_Description), resourceCulture);
        public static string ExportData2KMLConfig_Message => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(ExportData2KMLConfig_Message), resourceCulture);
        public static string ExportData2KMLConfig_Name => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(ExportData2KMLConfig_Name), resourceCulture);
        public static string ImportDataFromKMLConfig_Description => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(ImportDataFromKMLConfig_Description), resourceCulture);
        public static string ImportDataFromKMLConfig_Message => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(ImportDataFromKMLConfig_Message), resourceCulture);
        public static string ImportDataFromKMLConfig_Name => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(ImportDataFromKMLConfig_Name), resourceCulture);
        public static string LanguageConfig_Name => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(LanguageConfig_Name), resourceCulture);
        public static string Rows_Name => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(Rows_Name), resourceCulture);
        public static string UpdateNotificationConfig_Name => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(UpdateNotificationConfig_Name), resourceCulture);
    }
}
