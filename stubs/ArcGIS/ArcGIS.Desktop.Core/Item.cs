// Stand-in for the GIS host's SDK: an item of the catalog (a path with a name and type), held and handed back; a folder's items
// are the files and folders in it; renaming renames the file or folder.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ArcGIS.Desktop.Core {
	public class Item {
		public Item(string path, string type = null) {
			Path = path;
			Name = System.IO.Path.GetFileName(path?.TrimEnd('\\', '/'));
			Type = type;
		}

		public string Name { get; set; }

		public string Path { get; private set; }

		public string PhysicalPath => Path;

		// The file or folder it names is gone.
		public bool IsInvalid => !File.Exists(Path) && !Directory.Exists(Path);

		// The file or folder is renamed on disk; the name and path follow.
		public Task<bool> Rename(string newName) {
			if (IsInvalid) return Task.FromResult(false);
			var target = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Path.TrimEnd('\\', '/')) ?? string.Empty, newName);
			if (Directory.Exists(Path)) Directory.Move(Path, target);
			else File.Move(Path, target);
			Path = target;
			Name = newName;
			return Task.FromResult(true);
		}

		// The file's or folder's last write time, or none.
		public TimeInstant GetModifiedTime() =>
			File.Exists(Path) ? new TimeInstant(File.GetLastWriteTime(Path)) : Directory.Exists(Path) ? new TimeInstant(Directory.GetLastWriteTime(Path)) : null;

		// The stand-in's items have no property pages and are no datasets or default folders; refreshing reads nothing.
		public bool HasProperties() => false;

		public Task ShowProperties(string page) => Task.CompletedTask;

		public bool IsDataset() => false;

		public bool IsDefaultFolder() => false;

		public void Refresh() {
		}

		public bool HasItems() => IsContainer && GetItems().Any();

		public string Type { get; }

		// The type given, else "Folder" for a folder and the extension for a file.
		public string TypeID => Type ?? (Directory.Exists(Path) ? "Folder" : System.IO.Path.GetExtension(Path)?.ToLowerInvariant());

		public virtual bool IsContainer => Directory.Exists(Path);

		public virtual IEnumerable<Item> GetItems() => Directory.Exists(Path)
			? Directory.EnumerateFileSystemEntries(Path).OrderBy(entry => entry).Select(entry => ItemFactory.Instance.Create(entry)).ToList()
			: Enumerable.Empty<Item>();

		// What the host's item index holds about the item (ItemInfoUtil): nothing is indexed here, so it is empty.
		internal ESRI.ArcGIS.ItemIndex.ItemInfoValue InfoValue { get; } = new ESRI.ArcGIS.ItemIndex.ItemInfoValue();
	}
}
