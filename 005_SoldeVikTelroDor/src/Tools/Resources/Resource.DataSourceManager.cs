// Members of the resource class that the data source manager tool and its window read and no designer file of the part holds; the resources are
// absent, so each returns what the part's resource manager gives for its name (null here).
namespace SoldeVik.TelroDor.Tools.Resources
{
    internal sealed partial class Resource
    {
        public static string DataSourceManagerApply => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerApply), resourceCulture);
        public static string DataSourceManagerApplyErrorPrefix => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerApplyErrorPrefix), resourceCulture);
        public static string DataSourceManagerApplyErrorSuffix => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerApplyErrorSuffix), resourceCulture);
        public static string DataSourceManagerApplyMessage => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerApplyMessage), resourceCulture);
        public static string DataSourceManagerBeforeSearch => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerBeforeSearch), resourceCulture);
        public static string DataSourceManagerChangeDataStore => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerChangeDataStore), resourceCulture);
        public static string DataSourceManagerError => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerError), resourceCulture);
        public static string DataSourceManagerApplyBeforeClosing => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerApplyBeforeClosing), resourceCulture);
        public static string DataSourceManagerCloseWhileSearching => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerCloseWhileSearching), resourceCulture);
        public static string DataSourceManagerSchemeNoLayers => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerSchemeNoLayers), resourceCulture);
        public static string DataSourceManagerSchemeMissing => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerSchemeMissing), resourceCulture);
        public static string DataSourceManagerFeature => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerFeature), resourceCulture);
        public static string DataSourceManagerGetTocElementsError => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerGetTocElementsError), resourceCulture);
        public static string DataSourceManagerInvalidSearch => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerInvalidSearch), resourceCulture);
        public static string DataSourceManagerLogChanged => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerLogChanged), resourceCulture);
        public static string DataSourceManagerLogLayerFinished => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerLogLayerFinished), resourceCulture);
        public static string DataSourceManagerLogLayerStart => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerLogLayerStart), resourceCulture);
        public static string DataSourceManagerLogLayerTocElementsError1 => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerLogLayerTocElementsError1), resourceCulture);
        public static string DataSourceManagerSaveScheme => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerSaveScheme), resourceCulture);
        public static string DataSourceManagerSchemeError => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerSchemeError), resourceCulture);
        public static string DataSourceManagerSchemeFeature => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerSchemeFeature), resourceCulture);
        public static string DataSourceManagerSearch => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceManagerSearch), resourceCulture);
        public static string DataSourceMangerLoadScheme => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(DataSourceMangerLoadScheme), resourceCulture);
        public static string SchemeFileExtension => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(SchemeFileExtension), resourceCulture);
        public static string SchemeFileFilter => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(SchemeFileFilter), resourceCulture);
        public static string SearchDataSourceCompleteList => SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(ResourceManager, nameof(SearchDataSourceCompleteList), resourceCulture);
    }
}
