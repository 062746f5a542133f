// Stand-in for the GIS host's SDK: the base class of a managed configuration; the defaults are those of the host without one.
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;

namespace ArcGIS.Desktop.Framework.Contracts {
	public abstract class ConfigurationManager {
		protected virtual string ApplicationName => null;

		protected virtual ImageSource Icon => null;

		protected virtual FrameworkElement OnShowStartPage() => null;

		protected virtual bool OnCanExecuteCommand(string commandId, string moduleId) => true;

		protected virtual void OnApplicationInitializing(CancelEventArgs cancelEventArgs) {
		}

		protected virtual void OnApplicationReady() {
		}

		protected virtual Window OnShowSplashScreen() => null;

		protected virtual FrameworkElement OnShowAboutPage() => null;

		protected virtual void OnUpdateDatabase(XDocument database) {
		}

		// The host's own licence isn't stood in: it is refused.
		protected virtual bool OnValidateLicense() => false;
	}
}
