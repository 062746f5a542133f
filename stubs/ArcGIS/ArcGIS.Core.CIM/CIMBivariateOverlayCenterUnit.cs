// Stand-in for the GIS host's SDK: the centre unit of a bivariate renderer's overlay: its cut-out symbol (held).
namespace ArcGIS.Core.CIM {
	public class CIMBivariateOverlayCenterUnit : CIMObject {
		public CIMSymbolReference CutoutSymbol { get; set; }
	}
}
