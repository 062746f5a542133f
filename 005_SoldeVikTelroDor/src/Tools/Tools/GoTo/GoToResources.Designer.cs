namespace SoldeVik.TelroDor.Tools.Tools.GoTo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class GoToResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GoToResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::SoldeVik.TelroDor.Internal.AbsentResourceManager("XTools.TelroDor.Tools.Tools.GoTo.GoToResources", typeof(GoToResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string GoToArcGISOnline_Title {
            get {
                return ResourceManager.GetString("GoToArcGISOnline_Title", resourceCulture);
            }
        }

        public static string GoToArcGISOnline_CurrentExtent {
            get {
                return ResourceManager.GetString("GoToArcGISOnline_CurrentExtent", resourceCulture);
            }
        }

        public static string GoToArcGISOnLine_DetailedButton_ToolTip {
            get {
                return ResourceManager.GetString("GoToArcGISOnLine_DetailedButton_ToolTip", resourceCulture);
            }
        }

        public static string GoToArcGISOnLine_NormalButton_ToolTip {
            get {
                return ResourceManager.GetString("GoToArcGISOnLine_NormalButton_ToolTip", resourceCulture);
            }
        }

        public static string GoToArcGISOnLine_Search_Watermark {
            get {
                return ResourceManager.GetString("GoToArcGISOnLine_Search_Watermark", resourceCulture);
            }
        }

        public static string GoToArcGISOnline_Unavailable {
            get {
                return ResourceManager.GetString("GoToArcGISOnline_Unavailable", resourceCulture);
            }
        }

        public static string GoToArcGISOnline_Description {
            get {
                return ResourceManager.GetString("GoToArcGISOnline_Description", resourceCulture);
            }
        }

        public static string GoToArcGISOnline_Header {
            get {
                return ResourceManager.GetString("GoToArcGISOnline_Header", resourceCulture);
            }
        }

        public static string GoToArcGISOnline_Hint {
            get {
                return ResourceManager.GetString("GoToArcGISOnline_Hint", resourceCulture);
            }
        }
    }
}
