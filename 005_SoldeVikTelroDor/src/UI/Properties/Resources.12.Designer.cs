namespace SoldeVik.TelroDor.UI.Properties
{
    public partial class Resources
    {
        public static string XtDataSourceSelector_QuickLinks_Default_Location 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60777), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_QuickLinks_Favorites 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63283), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_QuickLinks_History 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60196), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_QuickLinks_Home_Gdb 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60351), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_QuickLinks_Input_Label 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61128), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_QuickLinks_Map_Content 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58607), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_QuickLinks_Output_Label 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58155), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_QuickLinks_Overlay_Label 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62917), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_QuickLinks_Project_Locations 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59609), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_SelectedFeaturesContent 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62108), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_SelectedRowsContent 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61305), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelectorX_InvalidDatasetName 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60804), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelectorX_Warning_NoRecords 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60377), resourceCulture);
            }
        }
        
        public static string XtDensityOptionsPage_UseKernelFunction 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60555), resourceCulture);
            }
        }
        
        public static string XtDispersePointsMethodPage_Title 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58521), resourceCulture);
            }
        }
        
        public static string XtDistanceControl_OtherUnits_DisplayName 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59846), resourceCulture);
            }
        }
        
        public static string XtEliminateSliverFieldsPage_Title 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61953), resourceCulture);
            }
        }
        
        public static string XtEliminateSliverSelectionCriteriaPage_Title 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58408), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Bottom 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61919), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Bottom_Tooltip 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62341), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Bottom_Watermark 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59546), resourceCulture);
            }
        }
        
        public static string XtExtentControl_BottomGreaterThanTop 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61559), resourceCulture);
            }
        }
        
        public static string XtExtentControl_DataSourceSelectorTooltip 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61898), resourceCulture);
            }
        }
        
        public static string XtExtentControl_DataSourceSelectorWatermark 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61970), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Draw_DisplayName 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60191), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Draw_Tooltip 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57479), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Error_Invalid 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58959), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Left 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63332), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Left_Tooltip 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60266), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Left_Watermark 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63671), resourceCulture);
            }
        }
        
        public static string XtExtentControl_LeftGreaterThanRight 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63083), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Right 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61491), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Right_Tooltip 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59939), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Right_Watermark 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58986), resourceCulture);
            }
        }
        
        public static string XtExtentControl_RightLessThanLeft 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58528), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Source 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60363), resourceCulture);
            }
        }
        
        public static string XtExtentControl_SpatialReferenceControlTooltip 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61502), resourceCulture);
            }
        }
        
        public static string XtExtentControl_SpatialReferenceControlWatermark 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60777), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Top 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61985), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Top_Tooltip 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61230), resourceCulture);
            }
        }
        
        public static string XtExtentControl_Top_Watermark 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61893), resourceCulture);
            }
        }
        
        public static string XtExtentControl_TopLessThanBottom 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62123), resourceCulture);
            }
        }
        
        public static string XtExtentControl_UseExtent_Tooltip 
        {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62873), resourceCulture);
            }
        }
    }
}
