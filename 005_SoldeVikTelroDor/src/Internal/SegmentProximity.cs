using System.Collections.Generic;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class SegmentProximity
	{
		/// <summary>Selects the identities of the mutually closest segments. If more than one pairing of segments are 
		/// equally close then the first pairing is chosen.</summary>
		/// <param name="source">Source segments.</param>
		/// <param name="target">Target segments.</param>
		/// <param name="closestInSource">Coordinate on the source segment closest to the target segment.</param>
		/// <param name="closestInTarget">Coordinate on the target segment closest to the source segment</param>
		/// <param name="IDInSource">Zero-based identity of the closest source segment; only written when it already holds a value.</param>
		/// <param name="IDInTarget">Zero-based identity of the closest target segment; only written when it already holds a value.</param>
		/// <returns>Minimum distance between the source and target (unordered) enumerations.</returns>
		public static double NearestSegmentPoints(List<Segment> source, List<Segment> target, ref Coordinate2D closestInSource, ref Coordinate2D closestInTarget, ref int? IDInSource, ref int? IDInTarget)
		{
			double num = double.MaxValue;
			int count = source.Count;
			int count2 = target.Count;
			int id = 0;
			int id2 = 0;
			for (int i = 0; i < count; i++)
			{
				Segment segment = source[i];
				for (int j = 0; j < count2; j++)
				{
					Segment segment2 = target[j];
					double num2;
					if ((num2 = SegmentDistance(segment, segment2)) < num)
					{
						id = i;
						id2 = j;
						num = num2;
					}
				}
			}
			if (IDInSource.HasValue)
			{
				IDInSource = new int?(id);
			}
			if (IDInTarget.HasValue)
			{
				IDInTarget = new int?(id2);
			}
			Segment source2 = source[id];
			Segment target2 = target[id2];
			Vector2D value2 = default(Vector2D);
			Vector2D value3 = default(Vector2D);
			NearestPoints(source2, target2, ref value2, ref value3);
			closestInSource = value2.ToCoordinate2D();
			closestInTarget = value3.ToCoordinate2D();
			return num;
		}

		/// <summary>Selects the identities of the mutually closest segments.
		/// If more than one pairing of segments are equally close then the first pairing is chosen.</summary>
		/// <param name="source">Source segments.</param>
		/// <param name="target">Target segments.</param>
		/// <param name="IDInSource">Zero-based identity of the closest source segment; only written when it already holds a value.</param>
		/// <param name="IDInTarget">Zero-based identity of the closest target segment; only written when it already holds a value.</param>
		/// <returns>Minimum distance between the source and target (unordered) enumerations.</returns>
		public static double MinimumSegmentDistance(List<Segment> source, List<Segment> target, ref int? IDInSource, ref int? IDInTarget)
		{
			double num = double.MaxValue;
			int id = 0;
			int id2 = 0;
			int count = source.Count;
			int count2 = target.Count;
			for (int i = 0; i < count; i++)
			{
				Segment segment = source[i];
				for (int j = 0; j < count2; j++)
				{
					Segment segment2 = target[j];
					double num2 = SegmentDistance(segment, segment2);
					if (num2 < num)
					{
						id = i;
						id2 = j;
						num = num2;
					}
				}
			}
			if (IDInSource.HasValue)
			{
				IDInSource = new int?(id);
			}
			if (IDInTarget.HasValue)
			{
				IDInTarget = new int?(id2);
			}
			return num;
		}

		/// <summary>Gets the distance between two segments of any segment type.</summary>
		/// <param name="source">Segment whose type selects the computation.</param>
		/// <param name="target">Segment to which the distance is measured.</param>
		/// <returns>The distance, or NaN for an unsupported segment type.</returns>
		private static double SegmentDistance(Segment source, Segment target)
		{
			switch (source.SegmentType)
			{
				case SegmentType.Line:
					return SegmentGeometry.LineDistance(SegmentGeometry.AsLine(source), target);
				case SegmentType.EllipticArc:
					if ((source as EllipticArcSegment).IsCircular)
					{
						return SegmentGeometry.CircularArcDistance(SegmentGeometry.AsCircularArc(source), target);
					}
					return SegmentGeometry.EllipticArcDistance(SegmentGeometry.AsEllipticArc(source), target);
				case SegmentType.Bezier:
					return SegmentGeometry.BezierDistance(SegmentGeometry.AsBezier(source), target);
				default:
					return double.NaN;
			}
		}

		/// <summary>Gets the mutually nearest points of two segments of any segment type.</summary>
		/// <param name="source">Segment whose type selects the computation.</param>
		/// <param name="target">Other segment.</param>
		/// <param name="closestInSource">Nearest point on the source segment.</param>
		/// <param name="closestInTarget">Nearest point on the target segment.</param>
		private static void NearestPoints(Segment source, Segment target, ref Vector2D closestInSource, ref Vector2D closestInTarget)
		{
			switch (source.SegmentType)
			{
				case SegmentType.Line:
					SegmentGeometry.LineNearestPoints(SegmentGeometry.AsLine(source), target, ref closestInSource, ref closestInTarget);
					return;
				case SegmentType.EllipticArc:
					if ((source as EllipticArcSegment).IsCircular)
					{
						SegmentGeometry.CircularArcNearestPoints(SegmentGeometry.AsCircularArc(source), target, ref closestInSource, ref closestInTarget);
						return;
					}
					SegmentGeometry.EllipticArcNearestPoints(SegmentGeometry.AsEllipticArc(source), target, ref closestInSource, ref closestInTarget);
					return;
				case SegmentType.Bezier:
					SegmentGeometry.BezierNearestPoints(SegmentGeometry.AsBezier(source), target, ref closestInSource, ref closestInTarget);
					return;
				default:
					return;
			}
		}
	}
}
