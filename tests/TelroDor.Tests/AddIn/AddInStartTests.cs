using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Internal.Mapping.TOC;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.ArcGISPro;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ConvexHull;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.ToolsNavigator;
using SoldeVik.TelroDor.UI.Tools.ConvexHull;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The add-in as the host loads it from 005's Config.daml: each module is created and initialised (TelroDorModule starts the shared Logger),
    // each declared control names a class of its kind, and the module (for a tool's registered name) or a declared button hands the command
    // to the tool's Item, whose run is refused without a licence.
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
        public void Each_declared_id_names_a_class_of_the_add_in_of_its_kind()
        {
            var kinds = new Dictionary<string, Type>
            {
                ["insertModule"] = typeof(Module), ["button"] = typeof(Button), ["tool"] = typeof(MapTool), ["gallery"] = typeof(Gallery),
                ["customControl"] = typeof(CustomControl), ["dynamicMenu"] = typeof(DynamicMenu), ["dockPane"] = typeof(DockPane),
                ["pane"] = typeof(Pane), ["insertComponent"] = typeof(TOCView),
            };
            var declared = Manifest.Root.Descendants().Where(e => e.Attribute("className") != null).ToList();
            Assert.Equal(declared.Count, declared.Select(e => (string)e.Attribute("id")).Distinct().Count());
            foreach (var element in declared)
            {
                var type = typeof(TelroDorModule).Assembly.GetType((string)element.Attribute("className"));
                Assert.True(type != null && !type.IsAbstract && kinds[element.Name.LocalName].IsAssignableFrom(type), (string)element.Attribute("id"));
            }
        }

        [Fact]
        public async Task The_module_by_the_tool_s_registered_name_and_the_tool_s_button_run_its_Item_behind_the_licence_check()
        {
            string toolName = ToolCatalog.ToolRegistry.GetToolByType<ToolCatalog.ITool>(typeof(ConvexHullTool)).Name;
            Assert.Null(FrameworkApplication.ExecuteCommand("soldevik_no_such_command"));

            Func<Task> run = FrameworkApplication.ExecuteCommand(toolName);
            Assert.Equal(toolName, Assert.IsType<ConvexHullItem>(run.Target).ID);
            Assert.False(SoldeVik.TelroDor.LicenseManager.IsLicensed());
            await run();
            Assert.Null(StatisticsManager.GetCommittedProperties(toolName));

            var button = FrameworkApplication.GetPlugInWrapper("soldevik_ConvexHullButton");
            Assert.Equal(toolName, button.Caption);
            button.Execute(null);
            Assert.Null(StatisticsManager.GetCommittedProperties(toolName));
        }

        [Fact]
        public void The_tools_navigator_shows_then_hides_its_declared_dock_pane_and_its_button_is_checked_while_it_shows()
        {
            var button = FrameworkApplication.GetPlugInWrapper("soldevik_ToolsNavigatorButton");
            var navigator = SoldeVik.TelroDor.Utilities.XtSingleton<ToolsNavigatorTool>.Instance; // what the button's Item runs behind the licence check
            var pane = FrameworkApplication.DockPaneManager.Find("xtools_core_toolsDockPane");

            navigator.Activate();
            Assert.True(pane.IsVisible && button.Checked);
            navigator.Activate();
            Assert.False(pane.IsVisible || button.Checked);
        }

        [Fact]
        public async Task A_tool_run_hands_its_result_to_the_tool_run_notification_the_module_follows()
        {
            var published = new List<SoldeVik.TelroDor.Tools.History.ExecutionResult>();
            var token = ExecutionResultMessenger.Register(args => published.Add(args.Result));
            try
            {
                var tool = new ConvexHullTool();
                var result = await tool.ExecuteAsync(tool.Parameters);
                Assert.Same(result, Assert.Single(published));
            }
            finally
            {
                ExecutionResultMessenger.Unsubscribe2(token);
            }
        }
    }
}
