using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace SoldeVik.TelroDor.Tools.DefinitionQueryManager
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal sealed class DefinitionQueryResources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal DefinitionQueryResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                var resMgr = resourceMan;
                if (resMgr is null)
                {
                    var resourceName = SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57772);
                    var resourceType = SoldeVik.TelroDor.Internal.SingletonHolder0294.cnib(typeof(DefinitionQueryResources).TypeHandle);
                    var resourceAssembly = SoldeVik.TelroDor.Internal.SingletonHolder0304.cnid(resourceType);
                    var manager = SoldeVik.TelroDor.Internal.SingletonHolder3615.cohq(resourceName, resourceAssembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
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

        public static string LocalizedText1
        {
            get
            {
                var key = SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61910);
                var instance = SoldeVik.TelroDor.Internal.InstanceHolder3993.eqnl();
                var strTmp = SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(instance, key, resourceCulture);
                return strTmp;
            }
        }

        public static string LocalizedText2
        {
            get
            {
                var key = SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60919);
                var instance = SoldeVik.TelroDor.Internal.InstanceHolder3993.eqnl();
                var strTmp = SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(instance, key, resourceCulture);
                return strTmp;
            }
        }

        public static string LocalizedText3
        {
            get
            {
                var key = SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63684);
                var instance = SoldeVik.TelroDor.Internal.InstanceHolder3993.eqnl();
                var strTmp = SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(instance, key, resourceCulture);
                return strTmp;
            }
        }

        public static string LocalizedText4
        {
            get
            {
                var key = SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61695);
                var instance = SoldeVik.TelroDor.Internal.InstanceHolder3993.eqnl();
                var strTmp = SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(instance, key, resourceCulture);
                return strTmp;
            }
        }

        public static string LocalizedText5
        {
            get
            {
                var key = SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62910);
                var instance = SoldeVik.TelroDor.Internal.InstanceHolder3993.eqnl();
                var strTmp = SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(instance, key, resourceCulture);
                return strTmp;
            }
        }

        public static string LocalizedText6
        {
            get
            {
                var key = SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60230);
                var instance = SoldeVik.TelroDor.Internal.InstanceHolder3993.eqnl();
                var strTmp = SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(instance, key, resourceCulture);
                return strTmp;
            }
        }

        public static string LocalizedText7
        {
            get
            {
                var key = SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60060);
                var instance = SoldeVik.TelroDor.Internal.InstanceHolder3993.eqnl();
                var strTmp = SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(instance, key, resourceCulture);
                return strTmp;
            }
        }

        public static string LocalizedText8
        {
            get
            {
                var key = SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59126);
                var instance = SoldeVik.TelroDor.Internal.InstanceHolder3993.eqnl();
                var strTmp = SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(instance, key, resourceCulture);
                return strTmp;
            }
        }

        public static string LocalizedText9
        {
            get
            {
                var key = SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61411);
                var instance = SoldeVik.TelroDor.Internal.InstanceHolder3993.eqnl();
                var strTmp = SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(instance, key, resourceCulture);
                return strTmp;
            }
        }
    }
}
