// Stand-in for the GIS host's SDK: the definition of a standalone table: its data connection, relates and pop-up (held).
namespace ArcGIS.Core.CIM {
	public class CIMStandaloneTable : CIMDefinition {
		public CIMDataConnection DataConnection { get; set; }
		public CIMRelateInfoBase[] Relates { get; set; }
		public CIMPopupInfo PopupInfo { get; set; }
	}
}
