// Stand-in for the GIS host's SDK: a project of the host; no project file is read or written.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace ArcGIS.Desktop.Core {
	public class Project {
		private static readonly List<string> _recentProjects = new List<string>();
		private readonly List<Item> _items = new List<Item>();

		public static bool CanOpen(string path, out string documentVersion) {
			documentVersion = null;
			return File.Exists(path);
		}

		public static Project Current { get; private set; }

		public string Name { get; private set; }

		public string Home { get; private set; }

		public static Task<Project> OpenAsync(string path) {
			_recentProjects.Add(path);
			Current = new Project { Name = Path.GetFileNameWithoutExtension(path), Home = Path.GetDirectoryName(path) };
			return Task.FromResult(Current);
		}

		public static Task<Project> CreateAsync(CreateProjectSettings settings) {
			Current = new Project { Name = settings.Name, Home = settings.CreateNewProjectFolder && settings.LocationPath != null && settings.Name != null ? Path.Combine(settings.LocationPath, settings.Name) : settings.LocationPath };
			return Task.FromResult(Current);
		}

		public static void RemoveRecentProject(string path) => _recentProjects.Remove(path);

		public IEnumerable<T> GetItems<T>() where T : Item => System.Linq.Enumerable.OfType<T>(_items);

		public Task<bool> SaveAsync() => Task.FromResult(true);

		public ArcGIS.Desktop.Framework.OperationManager OperationManager { get; } = new ArcGIS.Desktop.Framework.OperationManager();
	}
}
