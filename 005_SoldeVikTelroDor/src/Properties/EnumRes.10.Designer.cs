namespace SoldeVik.TelroDor.Properties {
    /// <summary>
    ///   Klasa zasobów z wyliczeniami z .resx , służąca do wyszukiwania tekstów itp.
    /// </summary>
    internal sealed partial class EnumRes {

        public static string LocalizedText63740 {
            get {
                return ResourceManager.GetString("Choices_ComparisonOperator_BetweenExcl", resourceCulture);
            }
        }
        
        public static string LocalizedText62624 {
            get {
                return ResourceManager.GetString("Choices_ComparisonOperator_BetweenIncl", resourceCulture);
            }
        }
        
        public static string LocalizedText58425 {
            get {
                return ResourceManager.GetString("Choices_ComparisonOperator_NotBetweenExcl", resourceCulture);
            }
        }
        
        public static string LocalizedText62293 {
            get {
                return ResourceManager.GetString("Choices_ComparisonOperator_NotBetweenIncl", resourceCulture);
            }
        }
        
        public static string LocalizedText59714 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerUpdateToIndex", resourceCulture);
            }
        }
        
        public static string LocalizedText63638 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerSubmitIndex", resourceCulture);
            }
        }
        
        public static string LocalizedText60253 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerStarted", resourceCulture);
            }
        }
        
        public static string LocalizedText58883 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerRunning", resourceCulture);
            }
        }
        
        public static string LocalizedText59199 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerWaitingForRetry", resourceCulture);
            }
        }
        
        public static string LocalizedText62472 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerWriting", resourceCulture);
            }
        }
        
        public static string LocalizedText61637 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerIndexingCompletedDoCheck", resourceCulture);
            }
        }
        
        public static string LocalizedText63150 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerChecking", resourceCulture);
            }
        }
        
        public static string LocalizedText61113 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerIndexingCompleted", resourceCulture);
            }
        }
        
        public static string LocalizedText59304 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerPublishing", resourceCulture);
            }
        }
        
        public static string LocalizedText63710 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerBenchmarking", resourceCulture);
            }
        }
        
        public static string LocalizedText61044 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerBenchmarkingCompleted", resourceCulture);
            }
        }
        
        public static string LocalizedText60817 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerCancelling", resourceCulture);
            }
        }
        
        public static string LocalizedText58346 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerCancelled", resourceCulture);
            }
        }
        
        public static string LocalizedText57598 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexFailed", resourceCulture);
            }
        }
        
        public static string LocalizedText60466 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexFileReadError", resourceCulture);
            }
        }
        
        public static string LocalizedText59671 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexFileWriteError", resourceCulture);
            }
        }
        
        public static string LocalizedText62025 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexFileCheckError", resourceCulture);
            }
        }
        
        public static string LocalizedText62905 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexMemError", resourceCulture);
            }
        }
        
        public static string LocalizedText57524 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexDBConnectionError", resourceCulture);
            }
        }
        
        public static string LocalizedText59529 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexDBReadError", resourceCulture);
            }
        }
        
        public static string LocalizedText58884 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexDBInsertError", resourceCulture);
            }
        }
        
        public static string LocalizedText60165 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexDBCheckSumError", resourceCulture);
            }
        }
        
        public static string LocalizedText61912 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexCorrupted", resourceCulture);
            }
        }
        
        public static string LocalizedText60216 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexModifiedSinceCreated", resourceCulture);
            }
        }
        
        public static string LocalizedText57953 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexVersionMismatch", resourceCulture);
            }
        }
        
        public static string LocalizedText62958 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexDoesNotExists", resourceCulture);
            }
        }
        
        public static string LocalizedText57569 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexReadyForPublish", resourceCulture);
            }
        }
        
        public static string LocalizedText62258 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexValid", resourceCulture);
            }
        }
        
        public static string LocalizedText59227 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexExists", resourceCulture);
            }
        }
        
        public static string LocalizedText58378 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexDoesNotExist", resourceCulture);
            }
        }
        
        public static string LocalizedText57913 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexDoesNotContributeToSearchIndex", resourceCulture);
            }
        }
        
        public static string LocalizedText63140 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexContribsToAggregate", resourceCulture);
            }
        }
        
        public static string LocalizedText60780 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexNotReadyForMerge", resourceCulture);
            }
        }
        
        public static string LocalizedText62891 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexUpToDate", resourceCulture);
            }
        }
        
        public static string LocalizedText63638B {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerSubmitIndex", resourceCulture);
            }
        }
        
        public static string LocalizedText60839 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexValid", resourceCulture);
            }
        }
        
        public static string LocalizedText59990 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexVersionMismatch", resourceCulture);
            }
        }
        
        public static string LocalizedText61793 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexImmediateRebuildRequiresChange", resourceCulture);
            }
        }
        
        public static string LocalizedText59244 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexInvalidBecauseFileDeleted", resourceCulture);
            }
        }
        
        public static string LocalizedText60843 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexPopulateQueryChanged", resourceCulture);
            }
        }
        
        public static string LocalizedText59881 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexMemError", resourceCulture);
            }
        }
        
        public static string LocalizedText61560 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexCorrupted", resourceCulture);
            }
        }
        
        public static string LocalizedText58423 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexFileWriteError", resourceCulture);
            }
        }
        
        public static string LocalizedText61234 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexDBConnectionError", resourceCulture);
            }
        }
    }
}
