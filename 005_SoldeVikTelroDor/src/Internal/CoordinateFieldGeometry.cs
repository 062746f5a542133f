/*
 * Fills coordinate fields of features with one representative point per feature. CreateProcessor
 * picks a writer by the layer's geometry type. Each writer's GetGeometry reduces a feature's shape
 * to a MapPoint according to PointLocation, and the shared ApplyGeometry writes its X, Y and
 * optional Z into the fields, then stores the feature. When the point is geographic and conversion
 * is on, X and Y are written as degree-minute-second or degree-decimal-minute text. Empty or
 * unreadable points are written as zeros and counted in the owner's SourceIndex.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Editing.Attributes;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SoldeVik.TelroDor.Core;
using Fr = SoldeVik.TelroDor;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed partial class CoordinateFieldGeometry : FeatureOperation
	{
		/// <summary>
		/// For point layers the shape is returned unchanged. Only CENTER is accepted and any other
		/// PointLocation throws; an empty shape gives null.
		/// </summary>
		private sealed class PassThroughGeometry : FieldWriterBase
		{
			public PassThroughGeometry(CoordinateFieldGeometry owner)
				: base(owner)
			{
			}
			protected override string DoDescription(long count)
			{
				// Fills the resource text's placeholder with the feature count.
				return string.Format(
					Fr.Properties.Resources.ScaleAreaToolDescription, count);
			}
			protected override Geometry GetGeometry(Feature f)
			{
				if (this.PointLocation != Enums.PointLocation.CENTER)
					throw new ArgumentException(Fr.LocalizableStrings.UnexpectedParam);
				Geometry g = f.GetShape();
				if (g.IsEmpty)
					return null;
				return g;
			}
		}
		/// <summary>
		/// For multipoint layers, CENTER returns the plain average of the vertices and
		/// NEAREST_TO_CENTER returns the vertex closest to that average.
		/// </summary>
		private sealed class CentroidPointGeometry : FieldWriterBase
		{
			public CentroidPointGeometry(CoordinateFieldGeometry owner)
				: base(owner)
			{
			}
			protected override string DoDescription(long count)
			{
				return string.Format(
					Fr.Properties.Resources.ScaleVertexToolDescription, count);
			}
			protected override Geometry GetGeometry(Feature f)
			{

				Geometry g = f.GetShape();
				switch (this.PointLocation)
				{
					case Enums.PointLocation.CENTER:
						// The shape is cast straight to Multipoint, so any other shape type throws
						// here.
						return GetCenter(((Multipoint)g).Points);
					case Enums.PointLocation.NEAREST_TO_CENTER:
						return this.NearestToCenter(((Multipoint)g).Points);
					default:
						throw new ArgumentException(Fr.LocalizableStrings.UnexpectedParam);
				}
			}
			/// <summary>
			/// Arithmetic mean of the coordinates in the first point's spatial reference, as a 2D
			/// point. For (0,0), (2,0), (4,3) the result is (2,1). Null or empty input gives null.
			/// </summary>
			private static MapPoint GetCenter(IEnumerable<MapPoint> ps)
			{
				if (ps == null)
					return null;
				double x = 0, y = 0;
				int count = 0;
				foreach (var p in ps)
				{
					count++;
					x += p.X;
					y += p.Y;
				}
				if (count > 0)
				{
					var sr = ps.First().SpatialReference;
					return MapPointBuilderEx.CreateMapPoint(x / count, y / count, sr);
				}
				return null;
			}
			private MapPoint NearestToCenter(IEnumerable<MapPoint> mps)
			{
				// The points are rebuilt into a multipoint so GeometryEngine can search them. In
				// the example above, the center (2,1) is nearest to (2,0).
				var multiPoint = MultipointBuilderEx.CreateMultipoint(mps);
				var center = GetCenter(mps);
				if (center != null && !center.IsEmpty)
				{
					return ArcGIS.Core.Geometry.GeometryEngine.Instance.NearestPoint(multiPoint, center).Point;
				}
				return null;
			}
		}
		/// <summary>
		/// For polygons, CENTER uses the centroid and LABEL uses an interior label point. Other
		/// locations and any exception give null.
		/// </summary>
		private sealed class PolygonGeometry : FieldWriterBase
		{
			public PolygonGeometry(CoordinateFieldGeometry owner)
				: base(owner)
			{
			}
			protected override string DoDescription(long count)
			{
				return string.Format(
					Fr.Properties.Resources.ScalePolygonToolDescription, count);
			}
			protected override Geometry GetGeometry(Feature f)
			{
				try
				{
					var polygon = ((Polygon)f.GetShape());
					if (polygon.IsEmpty)
						return null;
					switch (this.PointLocation)
					{
						case Enums.PointLocation.CENTER:
							return ArcGIS.Core.Geometry.GeometryEngine.Instance.Centroid(polygon);
						case Enums.PointLocation.LABEL:
							try
							{
								return ArcGIS.Core.Geometry.GeometryEngine.Instance.LabelPoint(polygon);
							}
							catch (Exception)
							{
								// If LabelPoint throws, the polygon is rebuilt through
								// PolygonBuilderEx and tried once more. A second failure reaches
								// the outer catch and yields null.
								var rebuilt = new PolygonBuilderEx(polygon).ToGeometry();
								return ArcGIS.Core.Geometry.GeometryEngine.Instance.LabelPoint(rebuilt);
							}
						default:
							return null;
					}
				}
				catch (Exception)
				{
				}
				return null;
			}
		}
		/// <summary>
		/// For polylines, START and END return the first and last vertex across all parts, and
		/// CENTER returns the point halfway along the length.
		/// </summary>
		private sealed class PolylineGeometry : FieldWriterBase
		{
			public PolylineGeometry(CoordinateFieldGeometry owner)
				: base(owner)
			{
			}
			protected override string DoDescription(long count)
			{
				return string.Format(
					Fr.Properties.Resources.ScaleLineToolDescription, count);
			}
			protected override Geometry GetGeometry(Feature f)
			{
				try
				{
					var l = ((Polyline)f.GetShape());
					if (l == null || l.IsEmpty)
						return null;
					switch (this.PointLocation)
					{
						case Enums.PointLocation.START:
							return l.Points[0];
						case Enums.PointLocation.END:
							return l.Points[l.PointCount - 1];
						case Enums.PointLocation.CENTER:
							// The 0.5 is read as a ratio of the length (asRatio true), with no
							// offset and no extension past the ends.
							var p = ArcGIS.Core.Geometry.GeometryEngine.Instance.MovePointAlongLine(
									l, 0.5, true, 0.0, SegmentExtensionType.NoExtension
								);
							// The line's HasZ and HasM are copied onto the result, so the Z check
							// in ApplyGeometry sees a Z-aware point.
							var pb = new MapPointBuilderEx(p);
							pb.HasZ = l.HasZ;
							pb.HasM = l.HasM;
							return pb.ToGeometry();
						default:
							return null;
					}
				}
				catch (Exception)
				{
				}
				return null;
			}
		}
		private string _xFieldName;
		private string _yFieldName;
		private string _zFieldName;
		private bool _storeAsDegrees;
		private Enums.PointLocation _pointLocation;
		/// <summary>
		/// Backs SourceIndex, which counts points written as zeros because they were empty or their
		/// coordinates could not be read.
		/// </summary>
		private int _count;
		private Enums.XyConvertMode _xyConvertMode;

		public CoordinateFieldGeometry(FeatureSource animation, bool isCad)
			: base(animation, isCad)
		{
			// CENTER is the only location that all four writers handle.
			PointLocation = Enums.PointLocation.CENTER;
		}

		public string XFieldName { get => _xFieldName; set => _xFieldName = value; }

		public string YFieldName { get => _yFieldName; set => _yFieldName = value; }

		public string ZFieldName { get => _zFieldName; set => _zFieldName = value; }

		public bool ConvertCoordinates { get => _storeAsDegrees; set => _storeAsDegrees = value; }

		public Enums.PointLocation PointLocation { get => _pointLocation; set => _pointLocation = value; }
		public int SourceIndex { get => _count; private set => _count = value; }

		public Enums.XyConvertMode ConvertMode
		{
			get => _xyConvertMode;
			set => _xyConvertMode = value;
		}

		private void IncrementSourceIndex()
		{
			int current = this.SourceIndex;
			this.SourceIndex = current + 1;
		}

		protected override FeatureOperation.FeatureProcessor CreateProcessor(ICancelTracker c)
		{
			// Layer is cast to FeatureSource. Point, multipoint, polygon and polyline layers each
			// get their own writer, and any other geometry type throws.
			GeometryType geometryType = ((FeatureSource)Layer).GetGeometryType();
			switch (geometryType)
			{
				case GeometryType.Point:
					return new PassThroughGeometry(this);
				case GeometryType.Multipoint:
					return new CentroidPointGeometry(this);
				case GeometryType.Polygon:
					return new PolygonGeometry(this);
				case GeometryType.Polyline:
					return new PolylineGeometry(this);
				default:
					throw new ArgumentException(Fr.LocalizableStrings.Arg);
			}
		}
		private abstract partial class FieldWriterBase : FeatureOperation.FeatureProcessor
		{
			private readonly Field _xField;
			private readonly Field _yField;
			private readonly Field _zField;
			private readonly bool _storeAsDegrees;
			private readonly CoordinateFieldGeometry _t;

			/// <summary>
			/// The invariant culture keeps '.' as the decimal separator in the text coordinates,
			/// whatever the locale.
			/// </summary>
			protected IFormatProvider FormatProvider
			{
				get => CultureInfo.InvariantCulture;
			}
			/// <summary>
			/// Read by each subclass's GetGeometry to choose which point of the shape to return.
			/// </summary>
			protected Enums.PointLocation PointLocation { get; private set; }

			protected override void ApplyGeometry(Feature feature, int fieldId, Geometry value)
			{
				// Anything that is not a MapPoint, including null, is skipped without changing or
				// storing the feature.
				if (!(value is MapPoint p))
					return;
				double x = 0.0;
				double y = 0.0;
				double z = 0.0;
				// An empty point still writes 0 to each field and increments the owner's
				// SourceIndex.
				if (p.IsEmpty)
				{
					_t.IncrementSourceIndex();
				}
				else
				{
					// If reading X, Y or Z throws, all three fall back to 0 and the point is
					// counted the same way as an empty one.
					try
					{
						x = p.X;
						y = p.Y;
						z = p.Z;
					}
					catch (Exception)
					{
						x = 0.0;
						y = 0.0;
						z = 0.0;
						_t.IncrementSourceIndex();
					}
				}
				SpatialReference sr = p.SpatialReference;
				// Text conversion happens only for a geographic spatial reference with conversion
				// switched on. Otherwise X and Y are written as raw numbers.
				bool isAngular = _storeAsDegrees && sr != null && sr.IsGeographic;
				AngularUnit angularUnit = null;
				if (isAngular)
				{
					angularUnit = (AngularUnit)sr.Unit;
				}
				if (_xField != null)
				{
					// ConversionFactor turns the unit value into radians, which DecimalDegrees
					// expects.
					feature[_xField.Name] = isAngular
						? ConvertUsingDecimalDegree(x * angularUnit.ConversionFactor, false) : (object)x;
				}
				if (_yField != null)
				{
					feature[_yField.Name] = isAngular
						? ConvertUsingDecimalDegree(y * angularUnit.ConversionFactor, true) : (object)y;
				}
				// Z is written only when the field exists and the point is Z-aware, and always as
				// a number.
				if (_zField != null && p.HasZ)
				{
					feature[_zField.Name] = z;
				}
				feature.Store();
			}
			/// <summary>
			/// Formats DMS as 45°30'45.00" or DDM as 45°30.7500, from absolute values. The
			/// hemisphere text is north or east for zero and positive values, and south or west for
			/// negative ones.
			/// </summary>
			private string ConvertUsingDecimalDegree(double ordinate, bool isLat)
			{
				DecimalDegrees(ordinate, out int degree, out int degMinuteSec, out double minuteSec, out int factor);
				double value = degMinuteSec + minuteSec / 60.0;
				string value_formatted;
				switch (_t.ConvertMode)
				{
					case Enums.XyConvertMode.DMS:
						value_formatted = string.Format(FormatProvider, "{0}°{1}\'{2:0.00}\"", Math.Abs(degree), Math.Abs(degMinuteSec), Math.Abs(minuteSec));
						break;
					case Enums.XyConvertMode.DDM:
						value_formatted = string.Format(FormatProvider, "{0}°{1:0.0000}", Math.Abs(degree), Math.Abs(value));
						break;
					default:
						throw new ArgumentException(Fr.LocalizableStrings.UnexpectedEnum);
				}
				return value_formatted + (factor > 0
					? ((isLat) ? Fr.Properties.Resources.North : Fr.Properties.Resources.East)
					: ((isLat) ? Fr.Properties.Resources.South : Fr.Properties.Resources.West));
			}
			/// <summary>
			/// Splits a radian angle into whole degrees, whole minutes and seconds to hundredths,
			/// all signed. For example, 45.5125° gives 45, 30, 45.00 with factor 1, and -12.25°
			/// gives -12, -15, 0 with factor -1.
			/// </summary>
			private static void DecimalDegrees(double ordinate, out int degree,
				out int degMinuteSec, out double minuteSec, out int factor)
			{
				double decimalDegrees = ordinate;
				// Whole turns are removed, keeping the sign, so the angle stays within one
				// revolution of zero.
				int d = (int)(decimalDegrees / (2 * Math.PI));
				decimalDegrees -= 2 * Math.PI * d;
				var dec = decimalDegrees * 180 / Math.PI;
				degree = (int)dec;
				factor = dec >= 0 ? 1 : -1;
				// The fraction beyond the whole degree becomes seconds, rounded half away from
				// zero to hundredths. For example, 0.5125° becomes 1845.00 s.
				minuteSec = (int)((dec - degree) * 3600 * 100 + 0.5 * factor);
				minuteSec = minuteSec / 100;
				// Rounding can reach a full degree: 0.999999° rounds to 3600.00 s, which is
				// carried into degree.
				if (Math.Abs(minuteSec) >= 3600)
				{
					degree = degree + factor;
					minuteSec -= factor * 3600;
				}
				// Whole minutes are split off, and the remainder stays in minuteSec as seconds.
				degMinuteSec = (int)(minuteSec / 60);
				minuteSec = minuteSec - (degMinuteSec * 60);
			}
		}
	}
}
