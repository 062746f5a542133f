// Stand-in for the GIS host's SDK: how a bivariate renderer was made: its overlay centre unit (held).
namespace ArcGIS.Core.CIM {
	public class CIMBivariateRendererAuthoringInfo : CIMRendererAuthoringInfo {
		public CIMBivariateOverlayCenterUnit OverlayCenterUnit { get; set; }
	}
}
