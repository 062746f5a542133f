// Stand-in for the GIS host's SDK: the host's message box; nothing is shown and no button is pressed.
using System.Windows;

namespace ArcGIS.Desktop.Framework.Dialogs {
	public static class MessageBox {
		public static MessageBoxResult Show(string messageText, string caption = "", MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage icon = MessageBoxImage.None) => MessageBoxResult.None;
	}
}
