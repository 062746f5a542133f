namespace SoldeVik.TelroDor.UI.Properties {
    
    
    public partial class Resources {
        
        public static string DomainManager_FilterEditor_InvalidType {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61423), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_InvalidValue {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59987), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_InvalidValueDescription {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62432), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_OK_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60999), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_OperatorColumn_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60124), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_PropertyColumn_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58849), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_SelectAll_Description {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57426), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_SelectAll_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59055), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_Title {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62397), resourceCulture);
            }
        }
        
        public static string DomainManager_FilterEditor_ValueColumn_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61819), resourceCulture);
            }
        }
        
        public static string DomainManager_FixErrorsMessage {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59617), resourceCulture);
            }
        }
        
        public static string DomainManager_General {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63441), resourceCulture);
            }
        }
        
        public static string DomainManager_ImportCodedValues_Description {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58628), resourceCulture);
            }
        }
        
        public static string DomainManager_ImportDomain_Description {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61940), resourceCulture);
            }
        }
        
        public static string DomainManager_ImportDomain_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60450), resourceCulture);
            }
        }
        
        public static string DomainManager_ImportDomainValues_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61916), resourceCulture);
            }
        }
        
        public static string DomainManager_ImportRangeValues_Description {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62887), resourceCulture);
            }
        }
        
        public static string DomainManager_InvalidDomainName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61399), resourceCulture);
            }
        }
        
        public static string DomainManager_MergePolicy_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57814), resourceCulture);
            }
        }
        
        public static string DomainManager_MoveDownCodedValues_Description {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62311), resourceCulture);
            }
        }
        
        public static string DomainManager_MoveDownCodedValues_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61360), resourceCulture);
            }
        }
        
        public static string DomainManager_MoveUpCodedValues_Description {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61919), resourceCulture);
            }
        }
        
        public static string DomainManager_MoveUpCodedValues_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63696), resourceCulture);
            }
        }
        
        public static string DomainManager_Name_Description {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61544), resourceCulture);
            }
        }
        
        public static string DomainManager_Name_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61829), resourceCulture);
            }
        }
        
        public static string DomainManager_Name_Watermark {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59302), resourceCulture);
            }
        }
        
        public static string DomainManager_NoDomains {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61493), resourceCulture);
            }
        }
        
        public static string DomainManager_NoNameDomain {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57523), resourceCulture);
            }
        }
        
        public static string DomainManager_OK_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62957), resourceCulture);
            }
        }
        
        public static string DomainManager_Open {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59037), resourceCulture);
            }
        }
        
        public static string DomainManager_Open_Tooltip {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57847), resourceCulture);
            }
        }
        
        public static string DomainManager_OpenLogFile_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62302), resourceCulture);
            }
        }
        
        public static string DomainManager_Owner_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62052), resourceCulture);
            }
        }
        
        public static string DomainManager_PasteCodedValues_Description {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62958), resourceCulture);
            }
        }
        
        public static string DomainManager_PasteCodedValues_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61962), resourceCulture);
            }
        }
        
        public static string DomainManager_Policy {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60813), resourceCulture);
            }
        }
        
        public static string DomainManager_ProgressMessage {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58386), resourceCulture);
            }
        }
        
        public static string DomainManager_RangeMaxValue_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57817), resourceCulture);
            }
        }
        
        public static string DomainManager_RangeMaxValue_Watermark {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62058), resourceCulture);
            }
        }
        
        public static string DomainManager_RangeMaxValueOutOfRange {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61933), resourceCulture);
            }
        }
        
        public static string DomainManager_RangeMinValue_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59140), resourceCulture);
            }
        }
        
        public static string DomainManager_RangeMinValue_Watermark {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57955), resourceCulture);
            }
        }
    }
}
