using System;

namespace SoldeVik.TelroDor.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed partial class EnumRes {
        
        private static global::System.Resources.ResourceManager resourceManager;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal EnumRes() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceManager == null)) {
                    global::System.Resources.ResourceManager temp = new global::SoldeVik.TelroDor.Internal.AbsentResourceManager("XTools.TelroDor.Properties.EnumRes", typeof(EnumRes).Assembly);
                    resourceManager = temp;
                }
                return resourceManager;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string StringResource01 {
            get {
                return ResourceManager.GetString("Default_WKT", resourceCulture);
            }
        }
        
        public static string StringResource02 {
            get {
                return ResourceManager.GetString("OpenXY", resourceCulture);
            }
        }
        
        public static string StringResource03 {
            get {
                return ResourceManager.GetString("Secondary", resourceCulture);
            }
        }
        
        public static string StringResource04 {
            get {
                return ResourceManager.GetString("OpenXYZ", resourceCulture);
            }
        }
        
        public static string StringResource05 {
            get {
                return ResourceManager.GetString("Primary", resourceCulture);
            }
        }
        
        public static string StringResource06 {
            get {
                return ResourceManager.GetString("DateTimeGeologic", resourceCulture);
            }
        }
        
        public static string StringResource07 {
            get {
                return ResourceManager.GetString("Catalog", resourceCulture);
            }
        }
        
        public static string StringResource08 {
            get {
                return ResourceManager.GetString("DateGeologic", resourceCulture);
            }
        }
        
        public static string StringResource09 {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        public static string StringResource10 {
            get {
                return ResourceManager.GetString("OneChar", resourceCulture);
            }
        }
        
        public static string StringResource11 {
            get {
                return ResourceManager.GetString("FourChar", resourceCulture);
            }
        }
        
        public static string StringResource12 {
            get {
                return ResourceManager.GetString("NativeKML", resourceCulture);
            }
        }
        
        public static string StringResource13 {
            get {
                return ResourceManager.GetString("NoTimeOrGeologicWithoutBCOrAD", resourceCulture);
            }
        }
        
        public static string StringResource14 {
            get {
                return ResourceManager.GetString("KML1", resourceCulture);
            }
        }
        
        public static string StringResource15 {
            get {
                return ResourceManager.GetString("NoTimeGeologicWithoutBCOrAD", resourceCulture);
            }
        }
        
        public static string StringResource16 {
            get {
                return ResourceManager.GetString("AllParts", resourceCulture);
            }
        }
        
        public static string StringResource17 {
            get {
                return ResourceManager.GetString("Closed", resourceCulture);
            }
        }
        
        public static string StringResource18 {
            get {
                return ResourceManager.GetString("WellKnownTextCURVEPOLYGONCIRCULARARCS", resourceCulture);
            }
        }
        
        public static string StringResource19 {
            get {
                return ResourceManager.GetString("PositiveInLineFractionalScale", resourceCulture);
            }
        }
        
        public static string StringResource20 {
            get {
                return ResourceManager.GetString("NoDirection", resourceCulture);
            }
        }
        
        public static string StringResource21 {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }
        
        public static string StringResource22 {
            get {
                return ResourceManager.GetString("Field", resourceCulture);
            }
        }
        
        public static string StringResource23 {
            get {
                return ResourceManager.GetString("AllParts1", resourceCulture);
            }
        }
        
        public static string StringResource24 {
            get {
                return ResourceManager.GetString("Scale", resourceCulture);
            }
        }
        
        public static string StringResource25 {
            get {
                return ResourceManager.GetString("Closed1", resourceCulture);
            }
        }
        
        public static string StringResource26 {
            get {
                return ResourceManager.GetString("Binary", resourceCulture);
            }
        }
        
        public static string StringResource27 {
            get {
                return ResourceManager.GetString("TimeGeologic", resourceCulture);
            }
        }
        
        public static string StringResource28 {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string StringResource29 {
            get {
                return ResourceManager.GetString("DateTimeWithoutBCOrAD", resourceCulture);
            }
        }
        
        public static string StringResource30 {
            get {
                return ResourceManager.GetString("FourStopSimplified", resourceCulture);
            }
        }
        
        public static string StringResource31 {
            get {
                return ResourceManager.GetString("WellKnownText3DCURVESTRINGCIRCULARARCS", resourceCulture);
            }
        }
        
        public static string StringResource32 {
            get {
                return ResourceManager.GetString("JSON", resourceCulture);
            }
        }
        
        public static string StringResource33 {
            get {
                return ResourceManager.GetString("TimeNoMCOrAD", resourceCulture);
            }
        }
        
        public static string StringResource34 {
            get {
                return ResourceManager.GetString("TenStopSimplified", resourceCulture);
            }
        }
        
        public static string StringResource35 {
            get {
                return ResourceManager.GetString("TenStopVerbose", resourceCulture);
            }
        }
        
        public static string StringResource36 {
            get {
                return ResourceManager.GetString("DateTimeGeologicWithoutBCOrAD", resourceCulture);
            }
        }
        
        public static string StringResource37 {
            get {
                return ResourceManager.GetString("Collapse", resourceCulture);
            }
        }
        
        public static string StringResource38 {
            get {
                return ResourceManager.GetString("ExcludeFields", resourceCulture);
            }
        }
        
        public static string StringResource39 {
            get {
                return ResourceManager.GetString("TimeNoMC", resourceCulture);
            }
        }
        
        public static string StringResource40 {
            get {
                return ResourceManager.GetString("Replace", resourceCulture);
            }
        }
        
        public static string StringResource41 {
            get {
                return ResourceManager.GetString("HyperlinkReplace", resourceCulture);
            }
        }
        
        public static string StringResource42 {
            get {
                return ResourceManager.GetString("HyperlinkAppend", resourceCulture);
            }
        }
        
        public static string StringResource43 {
            get {
                return ResourceManager.GetString("NetworkName", resourceCulture);
            }
        }
        
        public static string StringResource44 {
            get {
                return ResourceManager.GetString("Open", resourceCulture);
            }
        }
        
        public static string StringResource45 {
            get {
                return ResourceManager.GetString("FourStopVerbose", resourceCulture);
            }
        }
        
        public static string StringResource46 {
            get {
                return ResourceManager.GetString("NoDirectionWithoutUnits", resourceCulture);
            }
        }
        
        public static string StringResource47 {
            get {
                return ResourceManager.GetString("Graphical", resourceCulture);
            }
        }
        
        public static string StringResource48 {
            get {
                return ResourceManager.GetString("FourChar", resourceCulture);
            }
        }
        
        public static string StringResource49 {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        public static string StringResource50 {
            get {
                return ResourceManager.GetString("ExtendedBinary", resourceCulture);
            }
        }
        
        public static string StringResource51 {
            get {
                return ResourceManager.GetString("TimeNoBCOrAD", resourceCulture);
            }
        }
        
        public static string StringResource52 {
            get {
                return ResourceManager.GetString("TimeWithoutBCOrAD", resourceCulture);
            }
        }
        
        public static string StringResource53 {
            get {
                return ResourceManager.GetString("Direct", resourceCulture);
            }
        }
        
        public static string StringResource54 {
            get {
                return ResourceManager.GetString("UTF81", resourceCulture);
            }
        }
        
        public static string StringResource55 {
            get {
                return ResourceManager.GetString("JoinReplace", resourceCulture);
            }
        }
        
        public static string StringResource56 {
            get {
                return ResourceManager.GetString("PlainText", resourceCulture);
            }
        }
        
        public static string StringResource57 {
            get {
                return ResourceManager.GetString("TimeWithoutMCOrAD", resourceCulture);
            }
        }
    }
}
