namespace SoldeVik.TelroDor.UI.Properties {
    /// <summary>
    ///   Classe de ressource fortement typée pour la recherche de chaînes localisées, etc.
    /// </summary>
    public partial class Resources {
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Search only database group type.
        /// </summary>
        public static string DataSourceManager_SearchGroup_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_SearchGroup_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Search only in this database.
        /// </summary>
        public static string DataSourceManager_SearchWorkspace_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_SearchWorkspace_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select all.
        /// </summary>
        public static string DataSourceManager_SelectAll_DisplayName {
            get {
                return ResourceManager.GetString("DataSourceManager_SelectAll_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selected.
        /// </summary>
        public static string DataSourceManager_SelectedLayersText {
            get {
                return ResourceManager.GetString("DataSourceManager_SelectedLayersText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Show all layers in the tree.
        /// </summary>
        public static string DataSourceManager_ShowAllLayers_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_ShowAllLayers_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Only show layers that have source issues.
        /// </summary>
        public static string DataSourceManager_ShowCorrectLayers_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_ShowCorrectLayers_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Show feature layers.
        /// </summary>
        public static string DataSourceManager_ShowFeatureLayers_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_ShowFeatureLayers_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Show layers from file geodatabases.
        /// </summary>
        public static string DataSourceManager_ShowFGDBLayers_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_ShowFGDBLayers_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Show layers from folders.
        /// </summary>
        public static string DataSourceManager_ShowFolderLayers_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_ShowFolderLayers_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Show layers that have a missing data source.
        /// </summary>
        public static string DataSourceManager_ShowInvalidLayers_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_ShowInvalidLayers_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Show raster layers.
        /// </summary>
        public static string DataSourceManager_ShowRasterLayers_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_ShowRasterLayers_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Show layers from databases.
        /// </summary>
        public static string DataSourceManager_ShowSDELayers_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_ShowSDELayers_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Show only selected layers, all other layers are hidden.
        /// </summary>
        public static string DataSourceManager_ShowSelectedLayers_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_ShowSelectedLayers_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Show standalone tables.
        /// </summary>
        public static string DataSourceManager_ShowStandaloneTables_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_ShowStandaloneTables_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Stop searching.
        /// </summary>
        public static string DataSourceManager_Stop_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_Stop_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Stop searching all selected database.
        /// </summary>
        public static string DataSourceManager_StopGroup_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_StopGroup_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Stop searching?.
        /// </summary>
        public static string DataSourceManager_StopSearchingConfirmation {
            get {
                return ResourceManager.GetString("DataSourceManager_StopSearchingConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Stop searching all selected databases and folders.
        /// </summary>
        public static string DataSourceManager_StopSelected_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_StopSelected_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Stop searching selected.
        /// </summary>
        public static string DataSourceManager_StopSelected_DisplayName {
            get {
                return ResourceManager.GetString("DataSourceManager_StopSelected_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Stop searching in this database or folder.
        /// </summary>
        public static string DataSourceManager_StopWorkspace_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_StopWorkspace_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Filter tree.
        /// </summary>
        public static string DataSourceManager_TextFilter_Description {
            get {
                return ResourceManager.GetString("DataSourceManager_TextFilter_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tree filter text.
        /// </summary>
        public static string DataSourceManager_TextFilter_Watermark {
            get {
                return ResourceManager.GetString("DataSourceManager_TextFilter_Watermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clear selection.
        /// </summary>
        public static string DataSourceManager_UnselectAll_DisplayName {
            get {
                return ResourceManager.GetString("DataSourceManager_UnselectAll_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delimiter.
        /// </summary>
        public static string DelimiterPage_Label {
            get {
                return ResourceManager.GetString("DelimiterPage_Label", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contains.
        /// </summary>
        public static string DomainFilterOperatorType_Contains_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterOperatorType_Contains_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Does not contain.
        /// </summary>
        public static string DomainFilterOperatorType_DoesNotContain_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterOperatorType_DoesNotContain_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Does not end with.
        /// </summary>
        public static string DomainFilterOperatorType_DoesNotEndWith_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterOperatorType_DoesNotEndWith_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Does not start with.
        /// </summary>
        public static string DomainFilterOperatorType_DoesNotStartWith_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterOperatorType_DoesNotStartWith_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ends with.
        /// </summary>
        public static string DomainFilterOperatorType_EndsWith_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterOperatorType_EndsWith_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Equal.
        /// </summary>
        public static string DomainFilterOperatorType_Equal_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterOperatorType_Equal_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Not equal.
        /// </summary>
        public static string DomainFilterOperatorType_NotEqual_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterOperatorType_NotEqual_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Starts with.
        /// </summary>
        public static string DomainFilterOperatorType_StartsWith_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterOperatorType_StartsWith_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description.
        /// </summary>
        public static string DomainFilterPropertyType_Description_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterPropertyType_Description_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Field type.
        /// </summary>
        public static string DomainFilterPropertyType_FieldType_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterPropertyType_FieldType_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Merge policy.
        /// </summary>
        public static string DomainFilterPropertyType_MergePolicy_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterPropertyType_MergePolicy_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Name.
        /// </summary>
        public static string DomainFilterPropertyType_Name_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterPropertyType_Name_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description.
        /// </summary>
        public static string DomainFilterPropertyType_Owner_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterPropertyType_Owner_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Split policy.
        /// </summary>
        public static string DomainFilterPropertyType_SplitPolicy_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterPropertyType_SplitPolicy_DisplayName", resourceCulture);
            }
        }
    }
}
