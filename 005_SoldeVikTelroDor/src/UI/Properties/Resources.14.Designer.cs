namespace SoldeVik.TelroDor.UI.Properties {
    /// <summary>
    ///   Provides access to localized strings.
    /// </summary>
    public partial class Resources {
        
        public static string XtFieldsControl_ShowNumericFields_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 60159), resourceCulture);
            }
        }
        
        public static string XtFieldsControl_ShowOtherFields_Description {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 58082), resourceCulture);
            }
        }
        
        public static string XtFieldsControl_ShowOtherFields_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 58341), resourceCulture);
            }
        }
        
        public static string XtFieldsControl_ShowSelectedFields_Description {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 59098), resourceCulture);
            }
        }
        
        public static string XtFieldsControl_ShowSelectedFields_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 62801), resourceCulture);
            }
        }
        
        public static string XtFieldsControl_ShowTextFields_Description {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 60823), resourceCulture);
            }
        }
        
        public static string XtFieldsControl_ShowTextFields_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 57403), resourceCulture);
            }
        }
        
        public static string XtFieldsControl_ShowVisibleFields_Description {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 59602), resourceCulture);
            }
        }
        
        public static string XtFieldsControl_ShowVisibleFields_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 59211), resourceCulture);
            }
        }
        
        public static string XtFieldsControl_TextFilter_Description {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 62859), resourceCulture);
            }
        }
        
        public static string XtFieldsControl_TextFilter_Watermark {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 61537), resourceCulture);
            }
        }
        
        public static string XtFieldsControl_Watermark {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 61056), resourceCulture);
            }
        }
        
        public static string XtFillHolesMaxAreaPage_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 62140), resourceCulture);
            }
        }
        
        public static string XtFillHolesMaxAreaPage_MaxHoleArea_Label {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 60709), resourceCulture);
            }
        }
        
        public static string XtFillHolesMaxAreaPage_MeasurementSR_Label {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 57801), resourceCulture);
            }
        }
        
        public static string XtFillHolesMaxAreaPage_UseCustomCS_Label {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 63240), resourceCulture);
            }
        }
        
        public static string XtFindDuplicates_FieldsToCompare_Filter_Tooltip {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 62425), resourceCulture);
            }
        }
        
        public static string XtFindDuplicates_FieldsToCompare_Filter_Watermark {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 57372), resourceCulture);
            }
        }
        
        public static string XtFindDuplicatesGeometryOptionsPage_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 59704), resourceCulture);
            }
        }
        
        public static string XtFindDuplicatesOptionsPage_DisplayName {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 57908), resourceCulture);
            }
        }
        
        public static string XtGeometryAggregationPage_BufferSize_Tooltip_ConvexHull {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 59569), resourceCulture);
            }
        }
        
        public static string XtGeometryAggregationPage_BufferSize_Tooltip_DetailedHull {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 63230), resourceCulture);
            }
        }
        
        public static string XtGeometryAggregationPage_UseOrder_Tooltip_Polygon {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 61660), resourceCulture);
            }
        }
        
        public static string XtGeometryAggregationPage_UseOrder_Tooltip_Polyline {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 60798), resourceCulture);
            }
        }
        
        public static string XtGraphicsLayerFeaturesSelected_Format {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 57864), resourceCulture);
            }
        }
        
        public static string XtGraphicsLayerName_Alias {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 58394), resourceCulture);
            }
        }
        
        public static string XtGraphicsLayerPointsSelected_Format {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 60238), resourceCulture);
            }
        }
        
        public static string XtGraphicsLayerPolygonsSelected_Format {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 62255), resourceCulture);
            }
        }
        
        public static string XtGraphicsLayerPolylinesSelected_Format {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 63485), resourceCulture);
            }
        }
        
        public static string XtGraphicsLayerSelection_Alias {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 57709), resourceCulture);
            }
        }
        
        public static string XtGraphicsLayerSelector_Error_NoGraphicsLayer {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 61803), resourceCulture);
            }
        }
        
        public static string XtGraphicsLayerSelector_Label_SelectedGraphics {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 57821), resourceCulture);
            }
        }
        
        public static string XtIdentity_InputFields_TextFilterDescription {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 62492), resourceCulture);
            }
        }
        
        public static string XtIdentity_InputFields_TextFilterWatermark {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 57726), resourceCulture);
            }
        }
        
        public static string XtIdentity_OverlayFields_TextFilterDescription {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 60811), resourceCulture);
            }
        }
        
        public static string XtIdentity_OverlayFields_TextFilterWatermark {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 61579), resourceCulture);
            }
        }
        
        public static string XtIdentityFieldsPage_OverlayId_Label {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 61781), resourceCulture);
            }
        }
        
        public static string XtIdentityFieldsPage_OverlayId_Tooltip {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 62197), resourceCulture);
            }
        }
        
        public static string XtIdentityFieldsPage_OverlayId_Watermark {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SDC-50748097-E887-40A6-960E-1F89A152AA88", 57752), resourceCulture);
            }
        }
    }
}
