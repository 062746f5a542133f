// Stand-in for the GIS host's SDK: the host application (theme, title, states, panes, dock panes, loaded modules, current tool).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ArcGIS.Desktop.Framework.Contracts;

namespace ArcGIS.Desktop.Framework {
	public static class FrameworkApplication {
		private static readonly Dictionary<string, Module> _modules = new Dictionary<string, Module>();

		public static ApplicationTheme ApplicationTheme { get; } = ApplicationTheme.Default;

		public static string Title { get; set; }

		// The host program's WPF application (none runs here: null).
		public static System.Windows.Application Current => System.Windows.Application.Current;

		public static FrameworkState State { get; } = new FrameworkState();

		public static DockPaneManager DockPaneManager { get; } = new DockPaneManager();

		public static PaneCollection Panes { get; } = new PaneCollection();

		internal static List<Notification> Notifications { get; } = new List<Notification>();

		public static void AddNotification(Notification notification) => Notifications.Add(notification);

		public static string CurrentTool { get; private set; }

		// The tool becomes the current one; ActiveToolChangedEvent tells of a change, and the declared map tool left is deactivated and the
		// one taken up activated (created on first use); a tool that fails to start faults the task handed back.
		public static System.Threading.Tasks.Task<bool> SetCurrentToolAsync(string id) {
			var previous = CurrentTool;
			CurrentTool = id;
			if (previous == id)
				return System.Threading.Tasks.Task.FromResult(true);
			ArcGIS.Desktop.Framework.Events.ActiveToolChangedEvent.Publish(new ArcGIS.Desktop.Framework.Events.ToolEventArgs(previous, id));
			return SwitchToolsAsync(previous, id);
		}

		private static async System.Threading.Tasks.Task<bool> SwitchToolsAsync(string previous, string id) {
			if (previous != null && _plugIns.TryGetValue(previous, out var left) && left.Created is ArcGIS.Desktop.Mapping.MapTool leftTool)
				await leftTool.Deactivate();
			if (id != null && _plugIns.TryGetValue(id, out var taken) && taken.PlugIn is ArcGIS.Desktop.Mapping.MapTool tool)
				await tool.Activate();
			return true;
		}

		public static Module FindModule(string id) => _modules.TryGetValue(id, out var module) ? module : null;

		private static readonly Dictionary<string, PlugInWrapper> _plugIns = new Dictionary<string, PlugInWrapper>();

		// The declared button, tool, gallery or dynamic menu of that id, else null.
		public static IPlugInWrapper GetPlugInWrapper(string id) => id != null && _plugIns.TryGetValue(id, out var wrapper) ? wrapper : null;

		// The host's side of running a command by its DAML id: a declared button, tool or gallery is clicked through its wrapper; else each
		// loaded module is asked (Module.ExecuteCommand) and the first function handed back is given; null when none.
		public static Func<System.Threading.Tasks.Task> ExecuteCommand(string id) {
			if (GetPlugInWrapper(id) is IPlugInWrapper wrapper)
				return () => { wrapper.Execute(null); return System.Threading.Tasks.Task.CompletedTask; };
			return _modules.Values.Select(module => module.ExecuteCommand(id)).FirstOrDefault(command => command != null);
		}

		/// <summary>
		/// The host's side of loading an add-in or configuration: creates, from the add-in's assembly, the modules
		/// its Config.daml inserts (registered under their ids, each initialized once created) and its configuration manager,
		/// which is handed back; the dock panes and panes it declares are created when first found or created, its buttons,
		/// tools, galleries and dynamic menus (under controls, galleries, menus) on first use of their GetPlugInWrapper, its plug-in datasources when a
		/// PluginDatastore is made with their id.
		/// </summary>
		public static ConfigurationManager LoadAddIn(XDocument daml, System.Reflection.Assembly assembly) {
			var ns = daml.Root.Name.Namespace;
			var defaultNamespace = (string)daml.Root.Attribute("defaultNamespace");
			object Create(XElement element) {
				var className = (string)element.Attribute("className");
				var type = assembly.GetType(className) ?? assembly.GetType($"{defaultNamespace}.{className}", true);
				return Activator.CreateInstance(type, true);
			}
			foreach(var module in daml.Root.Descendants(ns + "insertModule")) {
				var created = (Module)Create(module);
				_modules[(string)module.Attribute("id")] = created;
				created.Initialize();
			}
			foreach(var control in daml.Root.Descendants(ns + "controls").Concat(daml.Root.Descendants(ns + "galleries")).Concat(daml.Root.Descendants(ns + "menus")).Elements()
				.Where(element => element.Attribute("className") != null && (element.Name == ns + "button" || element.Name == ns + "tool" || element.Name == ns + "gallery" || element.Name == ns + "dynamicMenu"))) {
				var id = (string)control.Attribute("id");
				_plugIns[id] = new PlugInWrapper(id, (string)control.Attribute("caption"), () => (PlugIn)Create(control));
			}
			foreach(var dockPane in daml.Root.Descendants(ns + "dockPane"))
				DockPaneManager.Declare((string)dockPane.Attribute("id"), () => (DockPane)Create(dockPane));
			foreach(var pane in daml.Root.Descendants(ns + "pane")) {
				var className = (string)pane.Attribute("className");
				Panes.Declare((string)pane.Attribute("id"), () => assembly.GetType(className) ?? assembly.GetType($"{defaultNamespace}.{className}", true));
			}
			foreach(var datasource in daml.Root.Descendants(ns + "updateCategory").Where(category => (string)category.Attribute("refID") == "esri_customDatasource")
				.Elements(ns + "insertComponent"))
				ArcGIS.Core.Data.PluginDatastore.PluginDatastore.Declare((string)datasource.Attribute("id"), () => (ArcGIS.Core.Data.PluginDatastore.PluginDatasourceTemplate)Create(datasource));
			var manager = daml.Root.Element(ns + "Configuration")?.Element(ns + "ConfigurationManager");
			return manager == null ? null : (ConfigurationManager)Create(manager);
		}
	}
}
