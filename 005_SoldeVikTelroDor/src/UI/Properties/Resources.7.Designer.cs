namespace SoldeVik.TelroDor.UI.Properties {
    public partial class Resources {

        public static string MapScaleManager_SetBoundKind_Open_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_SetBoundKind_Open_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_SetBoundKind_Open_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_SetBoundKind_Open_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Additional_HighlightGroup_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Additional_HighlightGroup_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Additional_HighlightGroup_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Additional_HighlightGroup_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Additional_MoveChildrenWithParent_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Additional_MoveChildrenWithParent_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Additional_MoveChildrenWithParent_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Additional_MoveChildrenWithParent_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Additional_ShowGroupBorders_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Additional_ShowGroupBorders_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Additional_ShowGroupBorders_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Additional_ShowGroupBorders_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Additional_ShowScaleIndicator_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Additional_ShowScaleIndicator_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Additional_ShowScaleIndicator_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Additional_ShowScaleIndicator_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Additional_Title {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Additional_Title", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_BoundsKind_BothBoundsClosed_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_BoundsKind_BothBoundsClosed_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_BoundsKind_BothBoundsClosed_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_BoundsKind_BothBoundsClosed_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_BoundsKind_ClosedMaxOpenedMin_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_BoundsKind_ClosedMaxOpenedMin_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_BoundsKind_ClosedMaxOpenedMin_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_BoundsKind_ClosedMaxOpenedMin_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_BoundsKind_OpenedMaxClosedMin_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_BoundsKind_OpenedMaxClosedMin_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_BoundsKind_OpenedMaxClosedMin_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_BoundsKind_OpenedMaxClosedMin_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_BoundsKind_Title {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_BoundsKind_Title", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_MapScaleGrid_Show_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_MapScaleGrid_Show_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_MapScaleGrid_Show_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_MapScaleGrid_Show_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_MapScaleGrid_ShowLabels_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_MapScaleGrid_ShowLabels_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_MapScaleGrid_ShowLabels_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_MapScaleGrid_ShowLabels_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_MapScaleGrid_Title {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_MapScaleGrid_Title", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_ScaleDirection_MaxToMin_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_ScaleDirection_MaxToMin_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_ScaleDirection_MaxToMin_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_ScaleDirection_MaxToMin_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_ScaleDirection_MinToMax_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_ScaleDirection_MinToMax_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_ScaleDirection_MinToMax_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_ScaleDirection_MinToMax_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_ScaleDirection_Title {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_ScaleDirection_Title", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_ScaleType_Linear_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_ScaleType_Linear_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_ScaleType_Linear_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_ScaleType_Linear_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_ScaleType_Logarithmic_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_ScaleType_Logarithmic_DisplayName", resourceCulture);
            }
        }
    }
}
