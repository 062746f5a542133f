namespace SoldeVik.TelroDor.UI.Properties
{

    public partial class Resources
    {
        public static string DataSourceManager_ChangeGroup_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_ChangeGroup_Description", 60854), resourceCulture);
            }
        }

        public static string DataSourceManager_ChangeSelected_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_ChangeSelected_Description", 59203), resourceCulture);
            }
        }

        public static string DataSourceManager_ChangeSelected_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_ChangeSelected_DisplayName", 57729), resourceCulture);
            }
        }

        public static string DataSourceManager_ChangeWorkspace_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_ChangeWorkspace_Description", 59633), resourceCulture);
            }
        }

        public static string DataSourceManager_Copy_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_Copy_Description", 62060), resourceCulture);
            }
        }

        public static string DataSourceManager_CopySelected_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_CopySelected_Description", 62802), resourceCulture);
            }
        }

        public static string DataSourceManager_CopySelected_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_CopySelected_DisplayName", 60490), resourceCulture);
            }
        }

        public static string DataSourceManager_CopyWorkspace_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_CopyWorkspace_Description", 62080), resourceCulture);
            }
        }

        public static string DataSourceManager_Customize_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_Customize_Description", 63557), resourceCulture);
            }
        }

        public static string DataSourceManager_Fix_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_Fix_Description", 58782), resourceCulture);
            }
        }

        public static string DataSourceManager_FixGroup_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_FixGroup_Description", 63048), resourceCulture);
            }
        }

        public static string DataSourceManager_FixSelected_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_FixSelected_Description", 60790), resourceCulture);
            }
        }

        public static string DataSourceManager_FixSelected_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_FixSelected_DisplayName", 61433), resourceCulture);
            }
        }

        public static string DataSourceManager_FixWorkspace_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_FixWorkspace_Description", 58439), resourceCulture);
            }
        }

        public static string DataSourceManager_FoundItemsText
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_FoundItemsText", 57899), resourceCulture);
            }
        }

        public static string DataSourceManager_Help_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_Help_Description", 57757), resourceCulture);
            }
        }

        public static string DataSourceManager_History_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_History_Description", 62377), resourceCulture);
            }
        }

        public static string DataSourceManager_HistoryAuto_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_HistoryAuto_DisplayName", 61510), resourceCulture);
            }
        }

        public static string DataSourceManager_HistoryManual_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_HistoryManual_DisplayName", 62709), resourceCulture);
            }
        }

        public static string DataSourceManager_HistoryOriginal_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_HistoryOriginal_DisplayName", 58802), resourceCulture);
            }
        }

        public static string DataSourceManager_InvalidLayersText
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_InvalidLayersText", 63624), resourceCulture);
            }
        }

        public static string DataSourceManager_InvertSelection_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_InvertSelection_DisplayName", 61225), resourceCulture);
            }
        }

        public static string DataSourceManager_LoadSchemeSelected_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_LoadSchemeSelected_Description", 60274), resourceCulture);
            }
        }

        public static string DataSourceManager_LoadSchemeSelected_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_LoadSchemeSelected_DisplayName", 61778), resourceCulture);
            }
        }

        public static string DataSourceManager_OnClosingSaveConfirmation
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_OnClosingSaveConfirmation", 63062), resourceCulture);
            }
        }

        public static string DataSourceManager_Paste_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_Paste_Description", 62346), resourceCulture);
            }
        }

        public static string DataSourceManager_PasteGroup_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_PasteGroup_Description", 59835), resourceCulture);
            }
        }

        public static string DataSourceManager_PasteSelected_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_PasteSelected_Description", 63576), resourceCulture);
            }
        }

        public static string DataSourceManager_PasteSelected_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_PasteSelected_DisplayName", 60138), resourceCulture);
            }
        }

        public static string DataSourceManager_PasteWorkspace_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_PasteWorkspace_Description", 58435), resourceCulture);
            }
        }

        public static string DataSourceManager_Reset_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_Reset_Description", 61983), resourceCulture);
            }
        }

        public static string DataSourceManager_ResetGroup_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_ResetGroup_Description", 59646), resourceCulture);
            }
        }

        public static string DataSourceManager_ResetSelected_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_ResetSelected_Description", 57709), resourceCulture);
            }
        }

        public static string DataSourceManager_ResetSelected_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_ResetSelected_DisplayName", 57852), resourceCulture);
            }
        }

        public static string DataSourceManager_ResetWorkspace_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_ResetWorkspace_Description", 58088), resourceCulture);
            }
        }

        public static string DataSourceManager_SaveSchemeSelected_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_SaveSchemeSelected_Description", 61799), resourceCulture);
            }
        }

        public static string DataSourceManager_SaveSchemeSelected_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_SaveSchemeSelected_DisplayName", 61593), resourceCulture);
            }
        }

        public static string DataSourceManager_SchemeSelected_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_SchemeSelected_Description", 59553), resourceCulture);
            }
        }

        public static string DataSourceManager_SchemeSelected_DisplayName
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_SchemeSelected_DisplayName", 62122), resourceCulture);
            }
        }

        public static string DataSourceManager_Search_Description
        {
            get
            {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("DataSourceManager_Search_Description", 61481), resourceCulture);
            }
        }
    }
}
