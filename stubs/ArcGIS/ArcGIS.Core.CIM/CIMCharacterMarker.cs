// Stand-in for the GIS host's SDK: a font character marker (held, not drawn).
namespace ArcGIS.Core.CIM {
	public class CIMCharacterMarker : CIMMarker {
		public int CharacterIndex { get; set; }
		public string FontFamilyName { get; set; }
		public CIMPolygonSymbol Symbol { get; set; }
	}
}
