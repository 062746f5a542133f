namespace SoldeVik.TelroDor.Tools.Properties {
    internal sealed partial class Resources {
        
        public static string LocalizedString012 {
            get {
                return ResourceManager.GetString("FieldUtilities_Reorder_Copying", resourceCulture);
            }
        }
        
        public static string LocalizedString022 {
            get {
                return ResourceManager.GetString("FieldUtilities_Reorder_RebuildingIndexes", resourceCulture);
            }
        }
        
        public static string LocalizedString032 {
            get {
                return ResourceManager.GetString("FieldUtilities_Reorder_RestoringSubtypes", resourceCulture);
            }
        }
        
        public static string LocalizedString042 {
            get {
                return ResourceManager.GetString("FieldUtilities_Reorder_RestoringTraversal", resourceCulture);
            }
        }
        
        public static string LocalizedString052 {
            get {
                return ResourceManager.GetString("FieldUtilities_Reorder_Success", resourceCulture);
            }
        }
        
        public static string LocalizedString062 {
            get {
                return ResourceManager.GetString("FieldUtilities_Reorder_UpdateViewsAndReports", resourceCulture);
            }
        }
        
        public static string LocalizedString072 {
            get {
                return ResourceManager.GetString("FieldUtilities_Reorder_UpdateWebMap", resourceCulture);
            }
        }
        
        public static string LocalizedString082 {
            get {
                return ResourceManager.GetString("FieldUtilities_ReorderReversing", resourceCulture);
            }
        }
        
        public static string LocalizedString092 {
            get {
                return ResourceManager.GetString("FieldUtilities_ReorderRoundNext", resourceCulture);
            }
        }
        
        public static string LocalizedString102 {
            get {
                return ResourceManager.GetString("FieldUtilities_ReorderSwapping", resourceCulture);
            }
        }
        
        public static string LocalizedString112 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_CLEANING", resourceCulture);
            }
        }
        
        public static string LocalizedString122 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_CLEANINGQUEUE", resourceCulture);
            }
        }
        
        public static string LocalizedString132 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_FAIL", resourceCulture);
            }
        }
        
        public static string LocalizedString142 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_FEATURESERVICEKEEP", resourceCulture);
            }
        }
        
        public static string LocalizedString152 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_FEATURESERVICEKEEPFOLDERS", resourceCulture);
            }
        }
        
        public static string LocalizedString162 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_INDEX", resourceCulture);
            }
        }
        
        public static string LocalizedString172 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_INDEXINGMETADTAFEATURES", resourceCulture);
            }
        }
        
        public static string LocalizedString182 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_INDEXINGMETADTAFEATURESKEEP", resourceCulture);
            }
        }
        
        public static string LocalizedString192 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_INDEXINGSPATIAL", resourceCulture);
            }
        }
        
        public static string LocalizedString202 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_INDEXINGSPATIALINDEXING", resourceCulture);
            }
        }
        
        public static string LocalizedString212 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_INDEXINGSPATIALINDEXINGKEEP", resourceCulture);
            }
        }
        
        public static string LocalizedString222 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_INDEXINGSPATIALINDEXINGTABLE", resourceCulture);
            }
        }
        
        public static string LocalizedString232 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_INDEXINGSPATIALINDEXINGTABLEKEEP", resourceCulture);
            }
        }
        
        public static string LocalizedString242 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_RECREATINGNAMEDFOLDERS", resourceCulture);
            }
        }
        
        public static string LocalizedString252 {
            get {
                return ResourceManager.GetString("GeodatabaseCleanersTool_MSG_SUCCEED", resourceCulture);
            }
        }
        
        public static string LocalizedString262 {
            get {
                return ResourceManager.GetString("PatchRedundantVerticesTool_ExecutedAlready", resourceCulture);
            }
        }
        
        public static string LocalizedString272 {
            get {
                return ResourceManager.GetString("PatchRedundantVerticesTool_ExecutedAlreadyMsg", resourceCulture);
            }
        }
        
        public static string LocalizedString282 {
            get {
                return ResourceManager.GetString("PatchRedundantVerticesTool_NoVerticesFoundToRemove_Msg", resourceCulture);
            }
        }
        
        public static string LocalizedString292 {
            get {
                return ResourceManager.GetString("PatchRedundantVerticesTool_NoVerticesFoundToRemoveMsg", resourceCulture);
            }
        }
        
        public static string LocalizedString302 {
            get {
                return ResourceManager.GetString("RelationshipClassMoverTool_CollidedWithExistingEnglish", resourceCulture);
            }
        }
        
        public static string LocalizedString312 {
            get {
                return ResourceManager.GetString("RelationshipClassMoverTool_DestinationAndOriginAreTheSameError", resourceCulture);
            }
        }
        
        public static string LocalizedString322 {
            get {
                return ResourceManager.GetString("RelationshipClassMoverTool_DestinationAndOriginAreTheSameErrorEnglish", resourceCulture);
            }
        }
        
        public static string LocalizedString332 {
            get {
                return ResourceManager.GetString("RelationshipClassMoverTool_JunctionsExistInDestinationFeatureDatasetEnglish", resourceCulture);
            }
        }
        
        public static string LocalizedString342 {
            get {
                return ResourceManager.GetString("RelationshipClassMoverTool_NeedsToBeSpatialError", resourceCulture);
            }
        }
        
        public static string LocalizedString352 {
            get {
                return ResourceManager.GetString("RelationshipClassMoverTool_NeedsToBeSpatialErrorEnglish", resourceCulture);
            }
        }
        
        public static string LocalizedString362 {
            get {
                return ResourceManager.GetString("RelationshipClassMoverTool_NoAllowDatabaseUpdate", resourceCulture);
            }
        }
        
        public static string LocalizedString372 {
            get {
                return ResourceManager.GetString("RelationshipClassMoverTool_NoAllowDatabaseUpdateEnglish", resourceCulture);
            }
        }
        
        public static string LocalizedString382 {
            get {
                return ResourceManager.GetString("RelationshipClassMoverTool_NotInSameGeodatabase", resourceCulture);
            }
        }
        
        public static string LocalizedString392 {
            get {
                return ResourceManager.GetString("RelationshipClassMoverTool_NotInSameGeodatabaseEnglish", resourceCulture);
            }
        }
        
        public static string LocalizedString402 {
            get {
                return ResourceManager.GetString("RelationshipClassMoverTool_RelationshipClassExistsInDestinationEnglish", resourceCulture);
            }
        }
    }
}
