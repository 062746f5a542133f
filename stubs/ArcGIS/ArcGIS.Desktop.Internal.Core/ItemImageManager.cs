// Stand-in for the GIS host's SDK: the host's images of catalog item types; the stand-in has none.
using System.Windows.Media;

namespace ArcGIS.Desktop.Internal.Core {
	public static class ItemImageManager {
		public static ImageSource GetImageSourceFromItem(string typeId, object item, string type, bool large) => null;

		public static ImageSource GetImageSource(string name, bool large) => null;
	}
}
