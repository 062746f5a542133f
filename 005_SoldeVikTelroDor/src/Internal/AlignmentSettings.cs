/*
 * Adds a plain read-write angle value to the inherited source properties; it is stored in a
 * backing field with no validation.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.AlignPolygons;
#nullable enable
namespace SoldeVik.TelroDor.Internal {
	internal sealed class AlignmentSettings : SourceProperties {
		private double angle;
		public double Angle {
			get {
				return angle;
			}
			set {
				angle=value;
			}
		}
	}
}
