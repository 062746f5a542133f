namespace SoldeVik.TelroDor.UI.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        public static string DomainFilterPropertyType_Type_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterPropertyType_Type_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainFilterPropertyType_Value_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterPropertyType_Value_DisplayName", resourceCulture);
            }
        }

        public static string DomainFilterPropertyType_ValueDescription_DisplayName {
            get {
                return ResourceManager.GetString("DomainFilterPropertyType_ValueDescription_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainManager_AddCodedValue_Description {
            get {
                return ResourceManager.GetString("DomainManager_AddCodedValue_Description", resourceCulture);
            }
        }
        
        public static string DomainManager_AddCodedValue_DisplayName {
            get {
                return ResourceManager.GetString("DomainManager_AddCodedValue_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainManager_AddDomain_Description {
            get {
                return ResourceManager.GetString("DomainManager_AddDomain_Description", resourceCulture);
            }
        }
        
        public static string DomainManager_AddDomain_DisplayName {
            get {
                return ResourceManager.GetString("DomainManager_AddDomain_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainManager_AddDomainFromTable_Description {
            get {
                return ResourceManager.GetString("DomainManager_AddDomainFromTable_Description", resourceCulture);
            }
        }
        
        public static string DomainManager_AddDomainFromTable_DisplayName {
            get {
                return ResourceManager.GetString("DomainManager_AddDomainFromTable_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainManager_Apply_DisplayName {
            get {
                return ResourceManager.GetString("DomainManager_Apply_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainManager_ApplyCanceled {
            get {
                return ResourceManager.GetString("DomainManager_ApplyCanceled", resourceCulture);
            }
        }
        
        public static string DomainManager_CodedValues_CodeDescription_Watermark {
            get {
                return ResourceManager.GetString("DomainManager_CodedValues_CodeDescription_Watermark", resourceCulture);
            }
        }
        
        public static string DomainManager_CodedValues_DateCode_Watermark {
            get {
                return ResourceManager.GetString("DomainManager_CodedValues_DateCode_Watermark", resourceCulture);
            }
        }
        
        public static string DomainManager_CodedValues_NumericCode_Watermark {
            get {
                return ResourceManager.GetString("DomainManager_CodedValues_NumericCode_Watermark", resourceCulture);
            }
        }
        
        public static string DomainManager_CodedValues_TextCode_Watermark {
            get {
                return ResourceManager.GetString("DomainManager_CodedValues_TextCode_Watermark", resourceCulture);
            }
        }
        
        public static string DomainManager_CodedValuesCodeColumn_DisplayName {
            get {
                return ResourceManager.GetString("DomainManager_CodedValuesCodeColumn_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainManager_CodedValuesDescriptionColumn_DisplayName {
            get {
                return ResourceManager.GetString("DomainManager_CodedValuesDescriptionColumn_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainManager_CodedValuesTextFilter_Description {
            get {
                return ResourceManager.GetString("DomainManager_CodedValuesTextFilter_Description", resourceCulture);
            }
        }
        
        public static string DomainManager_CodedValuesTextFilter_Watermark {
            get {
                return ResourceManager.GetString("DomainManager_CodedValuesTextFilter_Watermark", resourceCulture);
            }
        }
        
        public static string DomainManager_CodeValueOutOfRange {
            get {
                return ResourceManager.GetString("DomainManager_CodeValueOutOfRange", resourceCulture);
            }
        }
        
        public static string DomainManager_CopyCodedValues_Description {
            get {
                return ResourceManager.GetString("DomainManager_CopyCodedValues_Description", resourceCulture);
            }
        }
        
        public static string DomainManager_CopyCodedValues_DisplayName {
            get {
                return ResourceManager.GetString("DomainManager_CopyCodedValues_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainManager_CutCodedValues_Description {
            get {
                return ResourceManager.GetString("DomainManager_CutCodedValues_Description", resourceCulture);
            }
        }
        
        public static string DomainManager_CutCodedValues_DisplayName {
            get {
                return ResourceManager.GetString("DomainManager_CutCodedValues_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainManager_Database_Label {
            get {
                return ResourceManager.GetString("DomainManager_Database_Label", resourceCulture);
            }
        }
        
        public static string DomainManager_DatabasesInDocument {
            get {
                return ResourceManager.GetString("DomainManager_DatabasesInDocument", resourceCulture);
            }
        }
        
        public static string DomainManager_DeleteAllDomains_Description {
            get {
                return ResourceManager.GetString("DomainManager_DeleteAllDomains_Description", resourceCulture);
            }
        }
        
        public static string DomainManager_DeleteAllDomains_DisplayName {
            get {
                return ResourceManager.GetString("DomainManager_DeleteAllDomains_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainManager_DeleteCodedValues_Description {
            get {
                return ResourceManager.GetString("DomainManager_DeleteCodedValues_Description", resourceCulture);
            }
        }
        
        public static string DomainManager_DeleteCodedValues_DisplayName {
            get {
                return ResourceManager.GetString("DomainManager_DeleteCodedValues_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainManager_DeleteConfirmation {
            get {
                return ResourceManager.GetString("DomainManager_DeleteConfirmation", resourceCulture);
            }
        }
        
        public static string DomainManager_DeleteDomain_Description {
            get {
                return ResourceManager.GetString("DomainManager_DeleteDomain_Description", resourceCulture);
            }
        }
        
        public static string DomainManager_DeleteDomain_DisplayName {
            get {
                return ResourceManager.GetString("DomainManager_DeleteDomain_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainManager_Description_Description {
            get {
                return ResourceManager.GetString("DomainManager_Description_Description", resourceCulture);
            }
        }
        
        public static string DomainManager_Description_DisplayName {
            get {
                return ResourceManager.GetString("DomainManager_Description_DisplayName", resourceCulture);
            }
        }
        
        public static string DomainManager_Description_Watermark {
            get {
                return ResourceManager.GetString("DomainManager_Description_Watermark", resourceCulture);
            }
        }
        
        public static string DomainManager_DisplayedDomainCount {
            get {
                return ResourceManager.GetString("DomainManager_DisplayedDomainCount", resourceCulture);
            }
        }
        
        public static string DomainManager_DomainNamesConflict {
            get {
                return ResourceManager.GetString("DomainManager_DomainNamesConflict", resourceCulture);
            }
        }
        
        public static string DomainManager_DomainTextFilter_Watermark {
            get {
                return ResourceManager.GetString("DomainManager_DomainTextFilter_Watermark", resourceCulture);
            }
        }
        
        public static string DomainManager_DomainType_DisplayName {
            get {
                return ResourceManager.GetString("DomainManager_DomainType_DisplayName", resourceCulture);
            }
        }
    }
}
