namespace SoldeVik.TelroDor.UI.Properties {
    public partial class Resources {
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingResultsWindow_UndoMessage {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62904), resourceCulture);
            }
        }
        
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_AllLowercase {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57464), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_AllUppercase {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57998), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_Cancel {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59759), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_CaseUnchanged {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62949), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_Category {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60523), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_Counter {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62103), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_Datasets {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62079), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_Date {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63369), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_DateTime {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59742), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_DateTime_CreationDate {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61883), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_DateTime_CreationTime {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61817), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_DateTime_CurrentDate {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63477), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_DateTime_CurrentTime {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60203), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_Default {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62116), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_DefineCounter {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57833), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_Digits {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59274), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_FirstLetterUppercase {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61078), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58553), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_Datum {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60679), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_Datum_Abbreviation {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62433), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_Datum_Alias {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59835), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_Datum_Name {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58067), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_GeodatabaseName {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59338), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_GeometryType {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60077), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_LayerName {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57928), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_SpatialReference {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61868), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_SpatialReference_Abbreviation {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62471), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_SpatialReference_Alias {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62815), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_SpatialReference_Name {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57909), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_Units {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61308), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_Units_Abbreviation {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62220), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_Units_Alias {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58902), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_GIS_Units_Name {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58274), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_Help {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63404), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_InvalidDSWarning {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63535), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_Load {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62360), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_Name {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59758), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_NewName {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57364), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_OriginalName {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60164), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_Range {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62187), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_ReadMaskError {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57452), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_RenameMask {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60797), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_ReplaceWith {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63188), resourceCulture);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static string MultiRenamingWindow_Save {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.SharedHolder325.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61770), resourceCulture);
            }
        }
    }
}
