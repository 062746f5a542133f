using System.Linq;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;

namespace SoldeVik.TelroDor.Configuration.Catalog {
	internal class SoldeVikProCatalogModule : Module {
		private static SoldeVikProCatalogModule _this = null;

		/// <summary>
		/// Retrieve the singleton instance to this module here
		/// </summary>
		public static SoldeVikProCatalogModule Current {
			get {
				return _this ??= (SoldeVikProCatalogModule)FrameworkApplication.FindModule("SoldeVik.TelroDor.CatalogModule");
			}
		}

		#region Overrides
		/// <summary>
		/// Called by Framework when ArcGIS Pro is closing
		/// </summary>
		/// <returns>False to prevent Pro from closing, otherwise True</returns>
		protected override bool CanUnload() {
			return true;
		}

		#endregion Overrides

	}

}
