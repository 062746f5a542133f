using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Configuration.Catalog;
using Xunit;

namespace TelroDor.Tests.Catalog
{
    // The configuration's static constructor initializes the shared Logger.
    [Collection("Logger")]
    public class StandaloneCatalogConfigurationTests
    {
        private static readonly XNamespace Daml = "http://schemas.esri.com/DADF/Registry";

        private static readonly ConfigurationManager Configuration;

        static StandaloneCatalogConfigurationTests()
        {
            // Loading the configuration's class resolves the WPF types its overrides return (ImageSource, FrameworkElement, Window).
            EmptyWpfTypes.Register();
            // As the host starts it: the configuration and module named in the part's own Config.daml.
            Configuration = FrameworkApplication.LoadAddIn(XDocument.Load(ConfigDamlPath()), typeof(SoldeVikProCatalogModule).Assembly);
        }

        private static string ConfigDamlPath()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "001_SoldeVikTelroDorConfigurationCat", "Config.daml")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "001_SoldeVikTelroDorConfigurationCat", "Config.daml");
        }

        // The host calls the configuration's protected overrides.
        private static object Call(string name, params object[] args) =>
            typeof(ConfigurationManager).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Configuration, args);

        private static XElement UpdateDatabase(params XElement[] elements)
        {
            var database = new XDocument(new XElement(Daml + "ArcGIS", new XElement(Daml + "modules", new XElement(Daml + "insertModule", elements))));
            Call("OnUpdateDatabase", database);
            return database.Root;
        }

        private static XElement Element(string name, string id, params object[] content) => new XElement(Daml + name, new XAttribute("id", id), content);

        private static string[] Ids(XElement root, string name) => root.Descendants(Daml + name).Select(e => (string)e.Attribute("id")).ToArray();

        [Fact]
        public void Update_database_removes_the_black_listed_tabs_keeps_the_others_and_docks_the_project_pane_left()
        {
            var root = UpdateDatabase(
                Element("tab", "esri_mapping_homeTab"), Element("tab", "esri_core_insertTab"), Element("tab", "SoldeVik_Tab"), Element("tab", "kept_Tab"),
                Element("dockPane", "esri_core_projectDockPane", new XAttribute("dock", "group")),
                Element("dockPane", "esri_geoprocessing_toolBoxes", new XAttribute("dock", "group")));

            Assert.Equal(new[] { "kept_Tab" }, Ids(root, "tab"));
            var dock = root.Descendants(Daml + "dockPane").ToDictionary(e => (string)e.Attribute("id"), e => (string)e.Attribute("dock"));
            Assert.Equal("left", dock["esri_core_projectDockPane"]);
            Assert.Equal("group", dock["esri_geoprocessing_toolBoxes"]);
        }

        [Fact]
        public void Update_database_keeps_only_SoldeVik_tool_palettes_and_removes_the_2D_view_and_black_listed_buttons()
        {
            var root = UpdateDatabase(
                Element("toolPalette", "esri_mapping_selectToolPalette"), Element("toolPalette", "SoldeVik_SelectToolPalette"),
                Element("button", "esri_mapping_map2DViewButton"), Element("button", "esri_mapping_mapContextMenuMap2DViewButton"),
                Element("button", "esri_core_saveProjectAsButton"), Element("button", "kept_Button"));

            Assert.Equal(new[] { "SoldeVik_SelectToolPalette" }, Ids(root, "toolPalette"));
            Assert.Equal(new[] { "kept_Button" }, Ids(root, "button"));
        }

        [Fact]
        public void Save_as_is_blocked_and_other_commands_are_left_to_the_host()
        {
            Assert.False((bool)Call("OnCanExecuteCommand", "esri_core_saveProjectAsButton", "esri_core_module"));
            Assert.True((bool)Call("OnCanExecuteCommand", "esri_core_saveProjectButton", "esri_core_module"));
        }

        [Fact]
        public void The_module_is_found_by_its_id_from_the_manifest()
        {
            Assert.IsType<StandaloneCatalogConfiguration>(Configuration);
            Assert.Same(FrameworkApplication.FindModule("SoldeVik.TelroDor.CatalogModule"), SoldeVikProCatalogModule.Current);
            Assert.NotNull(SoldeVikProCatalogModule.Current);
        }
    }
}
