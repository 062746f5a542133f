using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.ArcGISPro;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ConvexHull;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Tools.ConvexHull;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The add-in as the host loads it from 005's Config.daml: each module is created and initialised (TelroDorModule starts the shared Logger),
    // and the module hands a command asked for by a tool's registered name to that tool's Item, whose run is refused without a licence.
    [Collection("Logger")]
    public class AddInStartTests
    {
        private static readonly XDocument Manifest = XDocument.Load(ConfigDamlPath());

        static AddInStartTests()
        {
            // A tool's Item maps its tool to the tool window's view model, which holds a WPF value (Visibility).
            EmptyWpfTypes.Register();
            FrameworkApplication.LoadAddIn(Manifest, typeof(TelroDorModule).Assembly);
        }

        private static string ConfigDamlPath()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "005_SoldeVikTelroDor", "Config.daml")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "005_SoldeVikTelroDor", "Config.daml");
        }

        [Fact]
        public void Each_module_the_manifest_inserts_is_loaded_under_its_id()
        {
            var ns = Manifest.Root.Name.Namespace;
            foreach (var module in Manifest.Root.Descendants(ns + "insertModule"))
                Assert.Equal((string)module.Attribute("className"), FrameworkApplication.FindModule((string)module.Attribute("id"))?.GetType().FullName);
        }

        [Fact]
        public async Task The_module_runs_a_tool_s_Item_by_the_tool_s_registered_name_behind_the_licence_check()
        {
            string toolName = ToolCatalog.ToolRegistry.GetToolByType<ToolCatalog.ITool>(typeof(ConvexHullTool)).Name;
            Assert.Null(FrameworkApplication.ExecuteCommand("soldevik_no_such_command"));

            Func<Task> run = FrameworkApplication.ExecuteCommand(toolName);
            Assert.Equal(toolName, Assert.IsType<ConvexHullItem>(run.Target).ID);
            Assert.False(SoldeVik.TelroDor.LicenseManager.IsLicensed());
            await run();
            Assert.Null(StatisticsManager.GetCommittedProperties(toolName));
        }
    }
}
