namespace SoldeVik.TelroDor.UI.Properties {
    public partial class Resources {

        public static string MapScaleManager_Settings_ScaleType_Logarithmic_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_ScaleType_Logarithmic_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_ScaleType_Title {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_ScaleType_Title", resourceCulture);
            }
        }

        public static string MapScaleManager_Settings_Snapping_SnapToBounds_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Snapping_SnapToBounds_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Snapping_SnapToBounds_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Snapping_SnapToBounds_Tooltip", resourceCulture);
            }
        }

        public static string MapScaleManager_Settings_Snapping_SnapToMapScales_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Snapping_SnapToMapScales_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Snapping_SnapToMapScales_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Snapping_SnapToMapScales_Tooltip", resourceCulture);
            }
        }

        public static string MapScaleManager_Settings_Snapping_SnapToScaleIndicator_DisplayName {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Snapping_SnapToScaleIndicator_DisplayName", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Snapping_SnapToScaleIndicator_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Snapping_SnapToScaleIndicator_Tooltip", resourceCulture);
            }
        }

        public static string MapScaleManager_Settings_Snapping_Title {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Snapping_Title", resourceCulture);
            }
        }

        public static string MapScaleManager_Settings_Snapping_Tolerance {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Snapping_Tolerance", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Snapping_Tolerance_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Snapping_Tolerance_Tooltip", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Settings_Snapping_ToleranceMm {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Snapping_ToleranceMm", resourceCulture);
            }
        }

        public static string MapScaleManager_Settings_Tooltip {
            get {
                return ResourceManager.GetString("MapScaleManager_Settings_Tooltip", resourceCulture);
            }
        }

        public static string MapScaleManager_Snapping_LabelClass_MaxScale {
            get {
                return ResourceManager.GetString("MapScaleManager_Snapping_LabelClass_MaxScale", resourceCulture);
            }
        }

        public static string MapScaleManager_Snapping_LabelClass_MinScale {
            get {
                return ResourceManager.GetString("MapScaleManager_Snapping_LabelClass_MinScale", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Snapping_Layer_MaxScale {
            get {
                return ResourceManager.GetString("MapScaleManager_Snapping_Layer_MaxScale", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Snapping_Layer_MinScale {
            get {
                return ResourceManager.GetString("MapScaleManager_Snapping_Layer_MinScale", resourceCulture);
            }
        }

        public static string MapScaleManager_Snapping_MapScale {
            get {
                return ResourceManager.GetString("MapScaleManager_Snapping_MapScale", resourceCulture);
            }
        }
        
        public static string MapScaleManager_Snapping_ScaleIndicator {
            get {
                return ResourceManager.GetString("MapScaleManager_Snapping_ScaleIndicator", resourceCulture);
            }
        }

        public static string MapScaleManager_Title {
            get {
                return ResourceManager.GetString("MapScaleManager_Title", resourceCulture);
            }
        }

        public static string Maximum {
            get {
                return ResourceManager.GetString("Maximum", resourceCulture);
            }
        }
        
        public static string Minimum {
            get {
                return ResourceManager.GetString("Minimum", resourceCulture);
            }
        }

        public static string MultipleDataSourceSelector_AddNewPath_Tooltip {
            get {
                return ResourceManager.GetString("MultipleDataSourceSelector_AddNewPath_Tooltip", resourceCulture);
            }
        }

        public static string MultipleDataSourceSelector_Delete_Tooltip {
            get {
                return ResourceManager.GetString("MultipleDataSourceSelector_Delete_Tooltip", resourceCulture);
            }
        }

        public static string MultipleDataSourceSelector_QuickLinks_Catalog {
            get {
                return ResourceManager.GetString("MultipleDataSourceSelector_QuickLinks_Catalog", resourceCulture);
            }
        }
        
        public static string MultipleDataSourceSelector_QuickLinks_Favorites {
            get {
                return ResourceManager.GetString("MultipleDataSourceSelector_QuickLinks_Favorites", resourceCulture);
            }
        }
        
        public static string MultipleDataSourceSelector_QuickLinks_History {
            get {
                return ResourceManager.GetString("MultipleDataSourceSelector_QuickLinks_History", resourceCulture);
            }
        }
        
        public static string MultipleDataSourceSelector_QuickLinks_Label_Input {
            get {
                return ResourceManager.GetString("MultipleDataSourceSelector_QuickLinks_Label_Input", resourceCulture);
            }
        }

        public static string MultipleDataSourceSelector_QuickLinks_MapContent {
            get {
                return ResourceManager.GetString("MultipleDataSourceSelector_QuickLinks_MapContent", resourceCulture);
            }
        }

        public static string MultipleDataSourceSelector_SelectedFeaturesContent {
            get {
                return ResourceManager.GetString("MultipleDataSourceSelector_SelectedFeaturesContent", resourceCulture);
            }
        }

        public static string MultipleDataSourceSelector_SelectedRowsContent {
            get {
                return ResourceManager.GetString("MultipleDataSourceSelector_SelectedRowsContent", resourceCulture);
            }
        }

        public static string MultipleDataSourceSelector_UseSelection_Content_Layers {
            get {
                return ResourceManager.GetString("MultipleDataSourceSelector_UseSelection_Content_Layers", resourceCulture);
            }
        }
        
        public static string MultipleDataSourceSelector_UseSelection_Tooltip_Layers {
            get {
                return ResourceManager.GetString("MultipleDataSourceSelector_UseSelection_Tooltip_Layers", resourceCulture);
            }
        }

        public static string MultipleOptionsDialog_Help_Description {
            get {
                return ResourceManager.GetString("MultipleOptionsDialog_Help_Description", resourceCulture);
            }
        }
        
        public static string MultiRenamingResultsWindow_Close {
            get {
                return ResourceManager.GetString("MultiRenamingResultsWindow_Close", resourceCulture);
            }
        }
        
        public static string MultiRenamingResultsWindow_Save {
            get {
                return ResourceManager.GetString("MultiRenamingResultsWindow_Save", resourceCulture);
            }
        }

        public static string MultiRenamingResultsWindow_Title {
            get {
                return ResourceManager.GetString("MultiRenamingResultsWindow_Title", resourceCulture);
            }
        }
        
        public static string MultiRenamingResultsWindow_Undo {
            get {
                return ResourceManager.GetString("MultiRenamingResultsWindow_Undo", resourceCulture);
            }
        }
    }
}
