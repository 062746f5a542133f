// Stand-in for the GIS host's SDK: a project of the host; no project file is read or written.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace ArcGIS.Desktop.Core {
	public class Project {
		private static readonly List<string> _recentProjects = new List<string>();

		public static bool CanOpen(string path, out string documentVersion) {
			documentVersion = null;
			return File.Exists(path);
		}

		public static Task<Project> OpenAsync(string path) {
			_recentProjects.Add(path);
			return Task.FromResult(new Project());
		}

		public static Task<Project> CreateAsync(CreateProjectSettings settings) => Task.FromResult(new Project());

		public static void RemoveRecentProject(string path) => _recentProjects.Remove(path);

		public Task<bool> SaveAsync() => Task.FromResult(true);
	}
}
