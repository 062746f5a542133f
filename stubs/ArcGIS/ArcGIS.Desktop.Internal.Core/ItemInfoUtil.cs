// Stand-in for the GIS host's SDK: what the host's item index says about an item: the values the item holds, and the length
// of the file it names (0 for anything else).
using System.IO;
using ArcGIS.Desktop.Core;
using ESRI.ArcGIS.ItemIndex;

namespace ArcGIS.Desktop.Internal.Core {
	public static class ItemInfoUtil {
		public static ItemInfoValue GetItemInfoValue(Item item) => item.InfoValue;
		public static long GetContentLength(Item item) => File.Exists(item.Path) ? new FileInfo(item.Path).Length : 0;
	}
}
