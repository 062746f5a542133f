namespace SoldeVik.TelroDor.UI.Properties {
    public partial class Resources {
        
        public static string DomainManager_DomainValues2Table_OK_DisplayName {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60025), resourceCulture);
            }
        }
        
        public static string DomainManager_DomainValues2Table_ProgressMessage {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60582), resourceCulture);
            }
        }
        
        public static string DomainManager_DomainValues2Table_SuccessMessage {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59010), resourceCulture);
            }
        }
        
        public static string DomainManager_DuplicatedCodeValue {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61123), resourceCulture);
            }
        }
        
        public static string DomainManager_DuplicatedDomainName {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62627), resourceCulture);
            }
        }
        
        public static string DomainManager_EditFilters_Description {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61888), resourceCulture);
            }
        }
        
        public static string DomainManager_EmptyCodeDescription {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59610), resourceCulture);
            }
        }
        
        public static string DomainManager_EmptyCodeValue {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59470), resourceCulture);
            }
        }
        
        public static string DomainManager_EmptyDomainName {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63412), resourceCulture);
            }
        }
        
        public static string DomainManager_EmptyRangeMaxValue {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58347), resourceCulture);
            }
        }
        
        public static string DomainManager_EmptyRangeMinValue {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61999), resourceCulture);
            }
        }
        
        public static string DomainManager_ErrorMessage {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58893), resourceCulture);
            }
        }
        
        public static string DomainManager_ExportCodedValues_Description {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63663), resourceCulture);
            }
        }
        
        public static string DomainManager_ExportDomain_Description {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58182), resourceCulture);
            }
        }
        
        public static string DomainManager_ExportDomainValues_DisplayName {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63661), resourceCulture);
            }
        }
        
        public static string DomainManager_ExportRangeValues_Description {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62641), resourceCulture);
            }
        }
        
        public static string DomainManager_FieldType_DisplayName {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62440), resourceCulture);
            }
        }
        
        public static string DomainManager_Filter_Label {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63060), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_Add_Description {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62157), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_Add_DisplayName {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58295), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_Delete_Description {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60776), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_Delete_DisplayName {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63694), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_DomainDescription_Watermark {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62677), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_DomainName_Watermark {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57453), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_DomainOwner_Watermark {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62461), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_DomainValue_Watermark {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57898), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_DomainValueDescription_Watermark {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59432), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_EmptyDescription {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62270), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_EmptyName {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57967), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_EmptyOwner {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58644), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_EmptyValue {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60494), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_EmptyValueDescription {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60804), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_FilterErrors {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60273), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_InvalidDescription {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58131), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_InvalidFieldType {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62791), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_InvalidMergePolicy {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61447), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_InvalidName {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61394), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_InvalidOperator {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57754), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_InvalidOwner {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58953), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_InvalidSplitPolicy {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60893), resourceCulture);
            }
        }
    }
}
