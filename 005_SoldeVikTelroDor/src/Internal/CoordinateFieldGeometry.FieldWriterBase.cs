using System;
using System.Linq;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed partial class CoordinateFieldGeometry
	{
		private abstract partial class FieldWriterBase
		{
			/// <summary>
			/// Takes the point location, the degrees format and the X, Y and Z fields (those the source holds) from the owner.
			/// </summary>
			protected FieldWriterBase(CoordinateFieldGeometry owner)
				: base(owner)
			{
				_t = owner;
				PointLocation = owner.PointLocation;
				_storeAsDegrees = owner.ConvertCoordinates;
				var fields = owner.Layer.GetDatasetFields();
				Field Find(string name) => string.IsNullOrEmpty(name)
					? null
					: fields.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
				_xField = Find(owner.XFieldName);
				_yField = Find(owner.YFieldName);
				_zField = Find(owner.ZFieldName);
			}
		}
	}
}
