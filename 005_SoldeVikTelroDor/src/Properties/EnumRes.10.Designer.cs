namespace SoldeVik.TelroDor.Properties {
    /// <summary>
    ///   Klasa zasobów z wyliczeniami z .resx , służąca do wyszukiwania tekstów itp.
    /// </summary>
    internal sealed partial class EnumRes {

        public static string LocalizedText63740 {
            get {
                return ResourceManager.GetString("Choices_ComparisonOperator_BetweenExcl", cefk);
            }
        }
        
        public static string LocalizedText62624 {
            get {
                return ResourceManager.GetString("Choices_ComparisonOperator_BetweenIncl", cefk);
            }
        }
        
        public static string LocalizedText58425 {
            get {
                return ResourceManager.GetString("Choices_ComparisonOperator_NotBetweenExcl", cefk);
            }
        }
        
        public static string LocalizedText62293 {
            get {
                return ResourceManager.GetString("Choices_ComparisonOperator_NotBetweenIncl", cefk);
            }
        }
        
        public static string LocalizedText59714 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerUpdateToIndex", cefk);
            }
        }
        
        public static string LocalizedText63638 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerSubmitIndex", cefk);
            }
        }
        
        public static string LocalizedText60253 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerStarted", cefk);
            }
        }
        
        public static string LocalizedText58883 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerRunning", cefk);
            }
        }
        
        public static string LocalizedText59199 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerWaitingForRetry", cefk);
            }
        }
        
        public static string LocalizedText62472 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerWriting", cefk);
            }
        }
        
        public static string LocalizedText61637 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerIndexingCompletedDoCheck", cefk);
            }
        }
        
        public static string LocalizedText63150 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerChecking", cefk);
            }
        }
        
        public static string LocalizedText61113 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerIndexingCompleted", cefk);
            }
        }
        
        public static string LocalizedText59304 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerPublishing", cefk);
            }
        }
        
        public static string LocalizedText63710 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerBenchmarking", cefk);
            }
        }
        
        public static string LocalizedText61044 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerBenchmarkingCompleted", cefk);
            }
        }
        
        public static string LocalizedText60817 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerCancelling", cefk);
            }
        }
        
        public static string LocalizedText58346 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerCancelled", cefk);
            }
        }
        
        public static string LocalizedText57598 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexFailed", cefk);
            }
        }
        
        public static string LocalizedText60466 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexFileReadError", cefk);
            }
        }
        
        public static string LocalizedText59671 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexFileWriteError", cefk);
            }
        }
        
        public static string LocalizedText62025 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexFileCheckError", cefk);
            }
        }
        
        public static string LocalizedText62905 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexMemError", cefk);
            }
        }
        
        public static string LocalizedText57524 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexDBConnectionError", cefk);
            }
        }
        
        public static string LocalizedText59529 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexDBReadError", cefk);
            }
        }
        
        public static string LocalizedText58884 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexDBInsertError", cefk);
            }
        }
        
        public static string LocalizedText60165 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexDBCheckSumError", cefk);
            }
        }
        
        public static string LocalizedText61912 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexCorrupted", cefk);
            }
        }
        
        public static string LocalizedText60216 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexModifiedSinceCreated", cefk);
            }
        }
        
        public static string LocalizedText57953 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexVersionMismatch", cefk);
            }
        }
        
        public static string LocalizedText62958 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexDoesNotExists", cefk);
            }
        }
        
        public static string LocalizedText57569 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexReadyForPublish", cefk);
            }
        }
        
        public static string LocalizedText62258 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexValid", cefk);
            }
        }
        
        public static string LocalizedText59227 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexExists", cefk);
            }
        }
        
        public static string LocalizedText58378 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexDoesNotExist", cefk);
            }
        }
        
        public static string LocalizedText57913 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexDoesNotContributeToSearchIndex", cefk);
            }
        }
        
        public static string LocalizedText63140 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexContribsToAggregate", cefk);
            }
        }
        
        public static string LocalizedText60780 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexNotReadyForMerge", cefk);
            }
        }
        
        public static string LocalizedText62891 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexUpToDate", cefk);
            }
        }
        
        public static string LocalizedText63638B {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ActiveIndexerSubmitIndex", cefk);
            }
        }
        
        public static string LocalizedText60839 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexValid", cefk);
            }
        }
        
        public static string LocalizedText59990 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexVersionMismatch", cefk);
            }
        }
        
        public static string LocalizedText61793 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexImmediateRebuildRequiresChange", cefk);
            }
        }
        
        public static string LocalizedText59244 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexInvalidBecauseFileDeleted", cefk);
            }
        }
        
        public static string LocalizedText60843 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexPopulateQueryChanged", cefk);
            }
        }
        
        public static string LocalizedText59881 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexMemError", cefk);
            }
        }
        
        public static string LocalizedText61560 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexCorrupted", cefk);
            }
        }
        
        public static string LocalizedText58423 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexFileWriteError", cefk);
            }
        }
        
        public static string LocalizedText61234 {
            get {
                return ResourceManager.GetString("e_gis_feature_index_status_ServiceIndexDBConnectionError", cefk);
            }
        }
    }
}
