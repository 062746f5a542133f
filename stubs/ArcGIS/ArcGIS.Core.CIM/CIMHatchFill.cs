// Stand-in for the GIS host's SDK: a hatch fill: its line symbol, separation and rotation (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMHatchFill : CIMFill {
		public CIMLineSymbol LineSymbol { get; set; }
		public double Separation { get; set; }
		public double Rotation { get; set; }
	}
}
