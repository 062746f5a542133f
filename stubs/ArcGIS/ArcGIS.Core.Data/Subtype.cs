// Stand-in for the GIS host's SDK: a subtype of a table: its code and name.
namespace ArcGIS.Core.Data {
	public class Subtype {
		public Subtype(int code, string name) {
			Code = code;
			Name = name;
		}

		public int Code { get; }

		public string Name { get; }

		public int GetCode() => Code;

		public string GetName() => Name;
	}
}
