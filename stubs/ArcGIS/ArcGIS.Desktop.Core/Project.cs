// Stand-in for the GIS host's SDK: a project of the host: the items added to it, its undo stack and catalog pane; no project
// file is read or written.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace ArcGIS.Desktop.Core {
	public class Project : System.ComponentModel.INotifyPropertyChanged {
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		private static readonly List<string> _recentProjects = new List<string>();
		private readonly List<Item> _items = new List<Item>();

		public static bool CanOpen(string path, out string documentVersion) {
			documentVersion = null;
			return File.Exists(path);
		}

		public static Project Current { get; private set; }

		public string Name { get; private set; }

		public string Home { get; private set; }

		public string HomeFolderPath => Home;

		// The project's own geodatabase: <home>/<name>.gdb.
		public string DefaultGeodatabasePath => Home == null || Name == null ? null : Path.Combine(Home, Name + ".gdb");

		public ProjectDisplaySettings DefaultDisplaySettings { get; } = new ProjectDisplaySettings();

		// The project file it was opened or created on.
		public string URI { get; private set; }

		// The host refreshes its views of the item: nothing is shown here.
		public void ItemChanged(Item item) {
		}

		public static Task<Project> OpenAsync(string path) {
			_recentProjects.Add(path);
			Current = new Project { Name = Path.GetFileNameWithoutExtension(path), Home = Path.GetDirectoryName(path), URI = path };
			return Task.FromResult(Current);
		}

		public static Task<Project> CreateAsync(CreateProjectSettings settings) {
			Current = new Project { Name = settings.Name, Home = settings.CreateNewProjectFolder && settings.LocationPath != null && settings.Name != null ? Path.Combine(settings.LocationPath, settings.Name) : settings.LocationPath };
			Current.URI = Current.Home != null && settings.Name != null ? Path.Combine(Current.Home, settings.Name + ".aprx") : null;
			return Task.FromResult(Current);
		}

		public static void RemoveRecentProject(string path) => _recentProjects.Remove(path);

		public IEnumerable<T> GetItems<T>() where T : Item => System.Linq.Enumerable.OfType<T>(_items);

		// The project's own item: its items are the folders and databases added to the project.
		public Item GetProjectItem() => new ProjectItem(this);

		// Adds the item unless an item of that path is in the project already.
		public bool AddItem(IProjectItem item) {
			var added = (Item)item;
			if (_items.Exists(held => string.Equals(held.Path, added.Path, System.StringComparison.OrdinalIgnoreCase))) return false;
			_items.Add(added);
			return true;
		}

		private static CatalogPane _catalogPane;

		public static IProjectWindow GetCatalogPane(bool createIfNecessary = true) => _catalogPane ??= createIfNecessary ? new CatalogPane() : null;

		private sealed class ProjectItem : Item {
			private readonly Project _project;

			public ProjectItem(Project project) : base(project.Home, "Project") {
				_project = project;
			}

			public override bool IsContainer => true;

			public override IEnumerable<Item> GetItems() => _project._items.ToArray();
		}

		public Task<bool> SaveAsync() => Task.FromResult(true);

		private bool _hasEdits;

		// Set by an edit operation that succeeded; saving the edits clears it (PropertyChanged tells of the change).
		public bool HasEdits {
			get => _hasEdits;
			internal set {
				if (_hasEdits == value) return;
				_hasEdits = value;
				PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(HasEdits)));
			}
		}

		// Editing is on in a project unless turned off.
		public bool IsEditingEnabled { get; internal set; } = true;

		// Turns editing on or off; true when done.
		public Task<bool> SetIsEditingEnabledAsync(bool enable) {
			IsEditingEnabled = enable;
			return Task.FromResult(true);
		}

		public Task<bool> SaveEditsAsync() {
			HasEdits = false;
			return Task.FromResult(true);
		}

		public ArcGIS.Desktop.Framework.OperationManager OperationManager { get; } = new ArcGIS.Desktop.Framework.OperationManager();
	}
}
