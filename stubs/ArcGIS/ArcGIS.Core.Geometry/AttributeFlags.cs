// Stand-in for the GIS host's SDK: which attributes (z, m, id) a built geometry carries.
using System;

namespace ArcGIS.Core.Geometry {
	[Flags]
	public enum AttributeFlags { None = 0, HasZ = 1, HasM = 2, HasID = 4, AllAttributes = 7 }
}
