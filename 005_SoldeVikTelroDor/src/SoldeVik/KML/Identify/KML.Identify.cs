using System.Globalization;
using System.Resources;
using System.Xml.Xsl;

namespace SoldeVik.KML.Identify
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class Resources
    {

        private static global::System.Resources.ResourceManager resourceManager;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager Manager
        {
            get
            {
                global::System.Resources.ResourceManager temp = resourceManager;
                if (temp is null)
                {
                    resourceManager = new global::SoldeVik.TelroDor.Internal.AbsentResourceManager("XTools.KML.Identify.KML_Transform", typeof(Resources).Assembly);
                }

                return resourceManager;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }

            set
            {
                resourceCulture = value;
            }
        }

        public static string LocalizedText
        {
            get
            {
                return Manager.GetString("kml_identify_transform.xsl", resourceCulture);
            }
        }
    }
}
