// Stand-in for the GIS host's SDK: a topology of a feature dataset: its name (nothing of it is read).
using ArcGIS.Core.Data;

namespace ArcGIS.Core.Data.Topology {
	public class Topology : Dataset {
		private readonly string _name;

		public Topology(Datastore datastore, string name) : base(datastore) {
			_name = name;
		}

		public override string GetName() => _name;
	}
}
