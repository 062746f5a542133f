using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Windows;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ESRI.ArcGIS.ItemIndex;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ClipboardItemConverter
    {
        public static object GetData(ItemWrapper[] wrappers)
        {
            if (wrappers == null || wrappers.Length == 0)
                return null;

            var clipboardItems = new List<ClipboardItem>();

            foreach (ItemWrapper itemWrapper in wrappers)
            {
                ItemInfoValue itemInfoValue = itemWrapper.GetItemInfoValue();
                ClipboardItem item = new ClipboardItem();
                item.ItemInfoValue = itemInfoValue;
                clipboardItems.Add(item);
            }

            if (clipboardItems.Count == 0)
                return null;
            return clipboardItems;
        }

        public static ItemWrapper[] ExtractItemsFromDataObject(IDataObject dataObject)
        {
            object data = SingletonHolder2572.elmp(dataObject, ClipboardFormatName);
            if (data == null)
                return null;
            return Slot134.cosi(data);
        }

        public static ItemWrapper[] ConvertToItemWrappers(object data)
        {
            List<ClipboardItem> clipboardData = data as List<ClipboardItem>;
            if (clipboardData != null && clipboardData.Count > 0)
            {
                return clipboardData.Select(f => SingletonHolder1037.datd(SingletonHolder2532.elmh(f))).ToArray();
            }
            return null;
        }
        public static readonly string ClipboardFormatName = StringResourceDecoder.Decrypt("", 61929);

    }

    internal static class ModuleAccess
    {
        private const string CoreModuleId = "esri_core_module";
        private const string MappingModuleId = "esri_mapping";
        private const string RasterModuleId = "esri_datasourcesraster";

        public static CoreModule CoreModule
        {
            get
            {
                return Slot058.comm(StringResourceDecoder.Decrypt("", 57945)) as CoreModule;
            }
        }

        public static Module MappingModule
        {
            get
            {
                return Slot058.comm(StringResourceDecoder.Decrypt("", 57837));
            }
        }

        public static Module RasterModule
        {
            get
            {
                return Slot058.comm(StringResourceDecoder.Decrypt("", 63402));
            }
        }
    }
}
namespace SoldeVik.TelroDor.Tools.SmartCatalog
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    internal sealed class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;
        internal Resources()
        {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                ResourceManager resourceManager = resourceMan;
                if (resourceManager == null)
                {
                    resourceMan = new global::SoldeVik.TelroDor.Internal.AbsentResourceManager("SoldeVik.TelroDor.Tools.@SmartCatalog.@Resources", typeof(Resources).Assembly);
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
        public static string LocalizedText01
        {
            get
            {
                return ResourceManager.GetString("Copy", resourceCulture);
            }
        }
        public static string LocalizedText02
        {
            get
            {
                return ResourceManager.GetString("ShowTableOnly", resourceCulture);
            }
        }
        public static string LocalizedText03
        {
            get
            {
                return ResourceManager.GetString("ShowLayerOnly", resourceCulture);
            }
        }
        public static string Caption
        {
            get
            {
                return ResourceManager.GetString("Caption", resourceCulture);
            }
        }
        public static string LocalizedText04
        {
            get
            {
                return ResourceManager.GetString("NewCatalog", resourceCulture);
            }
        }
        public static string LocalizedText05
        {
            get
            {
                return ResourceManager.GetString("NoCopyItems", resourceCulture);
            }
        }
        public static string LocalizedText06
        {
            get
            {
                return ResourceManager.GetString("ShowInSearch", resourceCulture);
            }
        }
        public static string LocalizedText07
        {
            get
            {
                return ResourceManager.GetString("Collapse", resourceCulture);
            }
        }
        public static string LocalizedText08
        {
            get
            {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        public static string LocalizedText09
        {
            get
            {
                return ResourceManager.GetString("OpenInDockPane", resourceCulture);
            }
        }
        public static string LocalizedText10
        {
            get
            {
                return ResourceManager.GetString("CleanIndex", resourceCulture);
            }
        }
        public static string LocalizedText11
        {
            get
            {
                return ResourceManager.GetString(StringResourceDecoder.Decrypt("", 58757), resourceCulture);
            }
        }
    }

    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class TotalCatalog : ComponentBase
    {
        private const string DockPaneID = "soldevik_catalogDockPane";
        private const string PaneID = "soldevik_catalogPane";
        public TotalCatalog()
        {
            LeftPanel = new CatalogItem(Slot121.cori(SingletonHolder3005.cocx()));
            RightPanel = new CatalogItem(Slot122.cork(SingletonHolder3005.cocx()));
        }
        public TotalCatalog(string leftPath, string rightPath)
        {
            LeftPanel = new CatalogItem(leftPath);
            RightPanel = new CatalogItem(rightPath);
        }
        public static void Open(bool dock = false)
        {
            if (dock)
            {
                DockPane pane = Slot117.cora(Slot116.coqy(), StringResourceDecoder.Decrypt("", 61785));
                if (pane == null) return;
                Slot118.corc(pane);
            }
            else
            {
                PaneCollection panes = Slot181.covy();
                Pane pane = Slot182.cowa(panes, StringResourceDecoder.Decrypt("", 61950)).FirstOrDefault();
                if (pane != null)
                    Slot183.cowc(pane);
                else
                    Slot184.cowe(panes, StringResourceDecoder.Decrypt("", 61950), new object[] { new CIMGenericView() });
            }
        }
        public CatalogItem LeftPanel { get; }
        public CatalogItem RightPanel { get; }
        [CustomizableProperty(true)]
        public bool ShowGisRelatedItemsOnly { get; set; }
    }
 }

namespace SoldeVik.TelroDor.Internal
{
    internal static class StringConstants
    {
        public static string SmartCatalog_Copy_Description = StringResourceDecoder.Decrypt("", 62261);
    }
}
