// Stand-in for the GIS host's SDK: a LAS (lidar) dataset: its name (nothing of it is read).
using ArcGIS.Core.Data;

namespace ArcGIS.Core.Data.Analyst3D {
	public class LasDataset : Dataset {
		private readonly string _name;

		public LasDataset(Datastore datastore, string name) : base(datastore) {
			_name = name;
		}

		public override string GetName() => _name;
	}
}
