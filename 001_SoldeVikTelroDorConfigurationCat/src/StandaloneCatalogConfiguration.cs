/*
 * Turns ArcGIS Pro into a standalone catalog application: the static constructor sets up logging
 * once, and the start page's Loaded event opens the saved catalog project or creates, configures
 * and saves a new one. OnUpdateDatabase trims the DAML database before the UI is built. It moves
 * the project dock pane to the left, removes blacklisted tabs and buttons, removes tool palettes
 * whose id lacks "soldevik", and removes the 2D map view buttons. OnCanExecuteCommand blocks Save
 * As, and StringExtensions supplies the case-insensitive Contains used for the palette ids.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;

using SoldeVik.TelroDor.Configuration.Catalog.UI;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Configuration.Catalog {
	internal class StandaloneCatalogConfiguration : ConfigurationManager {

		/// <summary>
		/// Folder under the user's roaming application data; OpenProject looks for the .aprx here,
		/// and CreateProject creates the folder when it is missing.
		/// </summary>
		readonly string ProjectPath = $@"{Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)}\XTools\TelroDor\Catalog";

		/// <summary>
		/// Tab and button ids removed in OnUpdateDatabase; tool palettes are not checked against
		/// this list.
		/// </summary>
		private string[] _blackList = new string[] {
			"esri_core_newProjectBackStageTab", "esri_core_openProjectBackStageTab",
			"esri_mapping_homeTab",
			"esri_core_insertTab", "esri_sharing_shareTab", "esri_core_viewTab", "esri_core_analysisTab",
			"esri_datasourcesraster_imageryCoreTab", "esri_editing_EditingTab", "esri_core_newProjectButton",
			"esri_core_openProjectButton", "esri_core_saveProjectAsButton", "SoldeVik_Tab"
		};

		/// <summary>
		/// Ids spared from removal, consulted for tabs and tool palettes but not buttons; while it
		/// is empty, the blacklist alone decides for tabs.
		/// </summary>
		private string[] _whiteList = new string[] {
		};

		#region Standalone app specific
		private const string PaneID = "soldevik_catalogPane";
		private const string DockPaneID = "soldevik_catalogDockPane";
		private const string SaveAsButtonId = "esri_core_saveProjectAsButton";
		private const string ProjectDockPaneId = "esri_core_projectDockPane";
		private const string GeoprocessingDockPaneId = "esri_geoprocessing_toolBoxes";
		private const string ProjectName = "SoldeVik Pro Catalog";
		private const string ProjectFileName = "SoldeVik Pro Catalog.aprx";
		#endregion

		/// <summary>
		/// Runs once before the type is first used; any exception from logger setup is swallowed so
		/// that constructing the configuration cannot fail here.
		/// </summary>
		static StandaloneCatalogConfiguration() {
			try {
				Logger.Initialize(new LoggerParameters());
				Logger.Info("SoldeVik Standalone Catalog Configuration initialization.");
			} catch {
			}
		}

		#region Overriden methods

		#region Standalone
		protected override string ApplicationName => "SoldeVik Pro";

		/// <summary>
		/// Any theme other than Default takes the icon from DarkImages; only the Default theme uses
		/// Images.
		/// </summary>
		protected override ImageSource Icon => FrameworkApplication.ApplicationTheme != ApplicationTheme.Default
				? new BitmapImage(new Uri($@"pack://application:,,,/SoldeVik.TelroDor.Catalog;component/DarkImages/Catalog16.png"))
				: new BitmapImage(new Uri($@"pack://application:,,,/SoldeVik.TelroDor.Catalog;component/Images/Catalog16.png"));

		protected override FrameworkElement OnShowStartPage() {
			var startPage = new StartPage();
			// OpenProject runs each time Loaded fires; it catches its own exceptions, so none
			// escape this async lambda.
			startPage.Loaded += async (sender, args) => {
				// Open or create new project
				await OpenProject();
			};
			return startPage;
		}

		protected override bool OnCanExecuteCommand(string commandId, string moduleId) {
			// Only Save As is refused, by exact ordinal id match; every other command falls
			// through to the base decision.
			if(string.Equals(commandId, SaveAsButtonId, StringComparison.Ordinal))
				return false;
			return base.OnCanExecuteCommand(commandId, moduleId);
		}

		protected override void OnApplicationInitializing(CancelEventArgs cancelEventArgs) {
		}

		protected override void OnApplicationReady() {
		}

		protected override Window OnShowSplashScreen() => new UI.SplashScreen();

		protected override FrameworkElement OnShowAboutPage() => new AboutPage();

		protected override void OnUpdateDatabase(System.Xml.Linq.XDocument database) {
			if(database.Root == null)
				return;

			var ns = database.Root.Name.Namespace;
			// A set, so an element matched by several tests is removed once.
			var toBeRemoved = new HashSet<System.Xml.Linq.XElement>();

			//Open the Project Pane to the left instead of the right side.
			var dockpaneElements = database.Root.Descendants(ns + "dockPane");
			foreach(var dockElement in dockpaneElements) {
				// A dock pane without an id gives null here and never matches.
				var idAttribute = dockElement.Attribute("id")?.Value;
				if(idAttribute == ProjectDockPaneId) {
					dockElement.SetAttributeValue("dock", "left");
				}
			}

			var panes = database.Root.Descendants(ns + "pane");
			foreach(var pane in panes) {
				var idAttribute = pane.Attribute("id")?.Value;
			}

			// Deactivate the Editing Condition so tabs and other ribbon elements are not activated in the Editing context
			if(FrameworkApplication.State.Contains("esri_editing_EditingCondition")) {
				FrameworkApplication.State.Deactivate("esri_editing_EditingCondition");
			}

			var tabs = database.Root.Descendants(ns + "tab");
			foreach(var tab in tabs){
				var idAttribute = tab.Attribute("id");
				// A tab goes only if blacklisted and not whitelisted; a tab with no id passes
				// null, which matches neither list.
				if (! _whiteList.Contains(idAttribute?.Value)){
					if (_blackList.Contains(idAttribute?.Value))
					toBeRemoved.Add(tab);
				}
			}

			//Hide default ToolPalette not SoldeVik's
			var toolPalettes = database.Root.Descendants(ns + "toolPalette");
			foreach(var toolPalette in toolPalettes) {
				var idAttribute = toolPalette.Attribute("id");
				if(idAttribute != null) {
					// For example, "SoldeVik_Palette" contains "soldevik" ignoring case and stays,
					// while "esri_mapping_foo" is removed unless whitelisted.
					if(!idAttribute.Value.Contains("soldevik", StringComparison.OrdinalIgnoreCase)
						&& !_whiteList.Contains(idAttribute.Value)) {
						toBeRemoved.Add(toolPalette);
					}
				}
			}

			var buttons = database.Root.Descendants(ns + "button");
			foreach(var button in buttons) {
				var idAttribute = button.Attribute("id");
				if (idAttribute != null) {
					// A button is collected if blacklisted or if it is one of the two 2D view
					// buttons below.
					if(_blackList.Contains(idAttribute?.Value))
						toBeRemoved.Add(button);

					if (idAttribute.Value == "esri_mapping_map2DViewButton")
						toBeRemoved.Add(button);

					if (idAttribute.Value == "esri_mapping_mapContextMenuMap2DViewButton")
						toBeRemoved.Add(button);
				}
			}
			// Removal waits until all scans finish, because Descendants is lazy and removing
			// elements during enumeration could cut it short.
			foreach(var element in toBeRemoved) {
				element.Remove();
			}
		}

		protected override bool OnValidateLicense() {
			return base.OnValidateLicense();
		}

		#endregion Standalone

		#endregion

		/// <summary>
		/// Checks if a pre-configured project exists and opens it
		/// The project is modified to:
		///		1. Display the Project Contents Pane, Geoprocessing Toolboxes (prior to displaying the project)
		///		2. Add a new map if the project is missing one. This is required for the Pane to be displayed on startup
		/// </summary>
		/// <returns></returns>
		private async Task OpenProject() {
			try {				
				Logger.Info("Open 'catalog' project");
				// Yields e.g. ...\AppData\Roaming\XTools\TelroDor\Catalog\SoldeVik Pro
				// Catalog.aprx.
				var savedProjectFullPath = Path.Combine(ProjectPath, ProjectFileName);
				// If the file is absent or cannot be opened, a new project is created in the same
				// folder.
				if(Project.CanOpen(savedProjectFullPath, out _))
					await Project.OpenAsync(savedProjectFullPath);
				else
					await CreateProject(ProjectPath, ProjectName);
				// Runs after opening or creating, so the internal project is kept out of Pro's
				// recent project list.
				Project.RemoveRecentProject(savedProjectFullPath);
                FrameworkApplication.Title = "";
				Logger.Info("Open 'catalog' project succeded");
			} catch(Exception ex) {
				Logger.Error(ex, "Open 'catalog' project failed");
			}
		}

		private static async Task CreateProject(string projectPath, string projectName) {
			if(!Directory.Exists(projectPath))
				Directory.CreateDirectory(projectPath);

			// CreateNewProjectFolder false places the project directly in projectPath, where
			// OpenProject looks on the next start.
			var project = await Project.CreateAsync(new CreateProjectSettings {
				Name = projectName,
				LocationPath = projectPath,
				TemplateType = TemplateType.Untitled,
				CreateNewProjectFolder = false
			});

			#region Add in Start Up Panes
			//Show the Geoprocessing pane by default
			var dockPaneManager = FrameworkApplication.DockPaneManager;
			// Find returns null for an unregistered pane, so each visibility change is guarded.
			var geoDockpane = dockPaneManager.Find(GeoprocessingDockPaneId);
			if(geoDockpane != null)
				geoDockpane.IsVisible = true;

			//Show the Project Explorer by default
			var projectDockpane = dockPaneManager.Find(ProjectDockPaneId);
			if(projectDockpane != null)
				projectDockpane.IsVisible = true;

			//Add the catalog pane on first run
			FrameworkApplication.Panes.Create(PaneID, new CIMGenericView()); 
			#endregion

			// Saving writes the project file, so on later starts CanOpen succeeds and this setup
			// is skipped.
			await project.SaveAsync();
		}
	}

	#region Extensions
	public static class StringExtensions {
		/// <summary>
		/// Returns false for a null source, since the lifted comparison of null with 0 is false;
		/// e.g. "SoldeVik_Tools" against "soldevik" with OrdinalIgnoreCase gives index 0, so true.
		/// </summary>
		public static bool Contains(this string source, string toCheck, StringComparison comp) {
			return source?.IndexOf(toCheck, comp) >= 0;
		}
	}
	#endregion
}
