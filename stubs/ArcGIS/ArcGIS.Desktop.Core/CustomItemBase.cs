// Stand-in for the GIS host's SDK: the base of an add-in's own catalog item: its image and thumbnail (none unless overridden).
using System.Threading.Tasks;
using System.Windows.Media;

namespace ArcGIS.Desktop.Core {
	public abstract class CustomItemBase : Item {
		protected CustomItemBase(string name, string path, string type) : base(path, type) {
			Name = name;
		}

		public virtual ImageSource LargeImage => null;

		public virtual Task<ImageSource> GetThumbnailAsync() => Task.FromResult<ImageSource>(null);
	}
}
