namespace SoldeVik.TelroDor.UI.Properties {
    public partial class Resources {
        
        public static string XtLicenseNotificationWindow_SubscriptionHeader
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58498), resourceCulture);
            }
        }
        
        public static string XtLicenseNotificationWindow_SubscriptionText
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57817), resourceCulture);
            }
        }
        
        public static string XtLicenseNotificationWindow_Title
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57730), resourceCulture);
            }
        }
        
        public static string XtLicenseNotificationWindow_TrialButton_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60927), resourceCulture);
            }
        }
        
        public static string XtLicenseNotificationWindow_TrialExpiredHeader
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60986), resourceCulture);
            }
        }
        
        public static string XtLicenseNotificationWindow_TrialExpiredText
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62961), resourceCulture);
            }
        }
        
        public static string XtLicenseNotificationWindow_TrialHeader
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62882), resourceCulture);
            }
        }
        
        public static string XtLicenseNotificationWindow_TrialText
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58731), resourceCulture);
            }
        }
        
        public static string XtLoadFieldSchemaForm_CancelButton_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60730), resourceCulture);
            }
        }
        
        public static string XtLoadFieldSchemaForm_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61975), resourceCulture);
            }
        }
        
        public static string XtLoadFieldSchemaForm_RunButton_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63651), resourceCulture);
            }
        }
        
        public static string XtLoadFieldSchemaForm_SchemaTable_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60992), resourceCulture);
            }
        }
        
        public static string XtLoadFieldSchemaForm_SchemaTable_Watermark
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59254), resourceCulture);
            }
        }
        
        public static string XtLocationItemType_Dataset
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62148), resourceCulture);
            }
        }
        
        public static string XtLocationItemType_Document
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60644), resourceCulture);
            }
        }
        
        public static string TelroDor_SupportEmail
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57607), resourceCulture);
            }
        }
        
        public static string XToolsAppName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60203), resourceCulture);
            }
        }
        
        public static string XtParameter_FieldNameErrorMessage
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58496), resourceCulture);
            }
        }
        
        public static string XtParametersSelector_FieldNameColumnHeader
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57888), resourceCulture);
            }
        }
        
        public static string XtParametersSelector_NameColumnHeader
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58404), resourceCulture);
            }
        }
        
        public static string XtSaveFieldSchemaForm_CancelButton_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59986), resourceCulture);
            }
        }
        
        public static string XtSaveFieldSchemaForm_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57671), resourceCulture);
            }
        }
        
        public static string XtSaveFieldSchemaForm_RunButton_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63432), resourceCulture);
            }
        }
        
        public static string XtSaveFieldSchemaForm_SchemaTable_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62026), resourceCulture);
            }
        }
        
        public static string XtSaveFieldSchemaForm_SchemaTable_Watermark
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61589), resourceCulture);
            }
        }
        
        public static string XtSpatialReferenceControl_QuickLinks_Catalog
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61949), resourceCulture);
            }
        }
        
        public static string XtSpatialReferenceControl_QuickLinks_Label
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62138), resourceCulture);
            }
        }
        
        public static string XtSpatialReferenceControl_QuickLinks_Map_Spatial_Reference
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60940), resourceCulture);
            }
        }
        
        public static string XtSpatialReferenceControl_QuickLinks_Map_Spatial_References
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62375), resourceCulture);
            }
        }
        
        public static string XtSpatialReferenceControl_QuickLinks_Redefine_Label
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60510), resourceCulture);
            }
        }
        
        public static string XtSplitLayerByAttributesOutputPage_Title
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60272), resourceCulture);
            }
        }
        
        public static string XtSystemInformationWindow_CopyToClipboard
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61421), resourceCulture);
            }
        }
        
        public static string XtSystemInformationWindow_SaveToFile
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62343), resourceCulture);
            }
        }
        
        public static string XtSystemInformationWindow_SaveToFileFilter
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63255), resourceCulture);
            }
        }
        
        public static string XtSystemInformationWindow_Title
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63716), resourceCulture);
            }
        }
        
        public static string XtTable2FileOptionsPage_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57525), resourceCulture);
            }
        }
        
        public static string XtTable2FileOptionsPage_TemplateSelector_QuickLinksLabels
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62222), resourceCulture);
            }
        }
        
        public static string XtUpdateNotificationWindow_Caption
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60572), resourceCulture);
            }
        }
        
        public static string XTUpdateNotificationWindow_DisableUpdateNotification
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60944), resourceCulture);
            }
        }
    }
}
