/*
 * Squares each ring in a fixed sequence. Close points are thinned, side azimuths and corner angles
 * are derived and snapped, side directions are rebuilt, and new vertices are solved for.
 * BuildPolygon drives these steps for each ring and repeats snapping with RemoveVertices until no
 * zero-angle vertex is left. Part 0 is treated as the outer ring and later parts as holes with the
 * opposite angle sign. The outer ring fills a shared alignment list of right-angle directions,
 * which holes later turn toward. New vertices come from a cyclic tridiagonal system that
 * SolveTridiagonal solves and SolveCyclic corrects for its corner terms.
 */
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
	// Спрямление углов колец полигона (приведение к прямым и развёрнутым углам)
	internal sealed class AngleRingBuilder
	{
		/// <summary>
		/// Width sets the minimum point spacing (1% of it) and Height the angular tolerance in
		/// radians. Both are read during BuildPolygon, so SetTolerance must be called first.
		/// </summary>
		private Size2D tolerance; // GlobalTolerance
		private readonly ProgressNotifier progress;

		/// <summary>
		/// Used only to detect straight or zero angles when choosing the ring's start vertex.
		/// </summary>
		private readonly double epsilon = 0.00001;
		private readonly double halfPi = Math.PI / 2;
		private readonly double threeHalfPi = 3 * Math.PI / 2;
		private readonly double twoPi = 2 * Math.PI;

		public AngleRingBuilder(ProgressNotifier notifier = null)
		{
			this.progress = notifier;
		}

		public void SetTolerance(Size2D value)
		{
			tolerance = value;
		}

		public PolylineGeometry BuildPolygon(PolylineGeometry geometry)
		{
			// Shared across rings: filled from the outer ring's right-angle azimuths and read for
			// each hole, so parts must come outer-first.
			List<double> alignment = new List<double>();
			PolylineGeometry result = new PolylineGeometry(); // Результирующая геометрия
			int partCount = geometry.PartCount;

			// Обработка колец геометрии
			for (int part = 0; part < partCount; part++)
			{
				if (!this.ReportProgress(0)) return null;
				Point[] vertices = geometry.Rings[part];
				List<Point> line = this.RemoveClosePoints(vertices); // Преобразование в список точек

				int lineCount = line.Count;
				// Holes use the opposite sign in every angle and azimuth formula below.
				int direction = (part == 0) ? 1 : -1; // Внешнее кольцо или дырка

				double[] azimuths;
				double[] snapped;
				// Snapping can leave vertices with a zero angle; they are removed and the angles
				// recomputed until nothing is removed or snapping gives up.
				while (true)
				{
					// A closed ring repeats its first point, so 4 points is a triangle; any
					// shorter ring makes the whole call return null, discarding rings already
					// built.
					if (lineCount < 4) return null; // Минимальное кол-во точек для алгоритма построения многоугольника

					double[] angles = new double[lineCount - 1];
					azimuths = new double[lineCount - 1];
					for (int i = 0; i < lineCount - 1; i++)
					{
						Vector2 delta = new Vector2(line[i + 1].X - line[i].X, line[i + 1].Y - line[i].Y);
						azimuths[i] = this.GetAzimuth(delta.X, delta.Y);
					}

					for (int i = 0; i < lineCount - 2; i++)
					{
						// Angle at point i + 1 between side i and side i + 1; e.g. outer-ring
						// sides with azimuths 0 and π/2 give π - (0 - π/2) = 3π/2.
						angles[i] = Math.PI - (azimuths[i] - azimuths[i + 1]) * direction;
					}
					// The last angle wraps to the first side, at the shared start and end point.
					angles[lineCount - 2] = Math.PI - (azimuths[lineCount - 2] - azimuths[0]) * direction;

					this.NormalizeAngles(angles);
					snapped = this.SnapAngles(angles);

					if (snapped == null || this.RemoveVertices(line, snapped) == 0)
						break;

					lineCount = line.Count;
				}

				Point[] ring = line.ToArray();

				// No angle was near a right or straight one, so the ring is copied unchanged.
				if (snapped == null)
				{
					result.AddRing(line.ToArray());
					continue;
				}

				// Начинаем кольцо с вершины, угол в которой не развёрнутый и не нулевой
				while (Math.Abs(snapped[snapped.Length - 1] - Math.PI) < this.epsilon || Math.Abs(snapped[snapped.Length - 1]) < this.epsilon)
				{
					// The last angle belongs to the start point; angles, azimuths and points turn
					// together until that angle is a real corner, so the seam sits on a corner.
					ArrayRotation.RotateLeft(snapped);
					ArrayRotation.RotateLeft(azimuths);
					ArrayRotation.RotateLeft(ring);
					// Rewrites the closing point so the ring again repeats its new first point.
					ring[lineCount - 1] = ring[0];
				}

				// 1 is an outer ring followed by holes (records alignment), 0 a lone outer ring,
				// -1 a hole (aligns to the recorded directions).
				int ringType = direction;
				if (direction > 0 && part + 1 >= partCount)
					ringType = 0;

				double[] adjusted = this.ComputeAzimuths(azimuths, snapped, new List<Point>(ring), ringType, alignment);

				int size = adjusted.Length;
				double[] lower = new double[size];
				double[] diagonal = new double[size];
				double[] upper = new double[size];
				double[] rhs = new double[size];
				double[] offsets = new double[size];
				// Two wrapped entries keep directions[i + 1] and directions[i + 2] valid for the
				// last sides.
				Vector2[] directions = new Vector2[size + 2];
				for (int i = 0; i < size; i++)
				{
					directions[i] = new Vector2(Math.Cos(adjusted[i]), Math.Sin(adjusted[i]));
				}
				directions[size] = directions[0];
				directions[size + 1] = directions[1];

				// First solved without the corner terms, then corrected in place by SolveCyclic.
				this.BuildCyclicSystem(lower, diagonal, upper, rhs, ring, directions);
				this.SolveTridiagonal(lower, diagonal, upper, rhs, offsets);
				this.SolveCyclic(lower, diagonal, upper, offsets);

				Point[] polygon = this.ComputeVertices(ring, directions, offsets);

				// Закидываем в полигон
				result.AddRing(polygon);
			}

			return result;
		}

		private bool ReportProgress(int step)
		{
			// True when no notifier is set, otherwise whatever Step returns.
			return this.progress == null || this.progress.Step(step);
		}

		// Подсчет угла вектора на плоскости
		private double GetAzimuth(double dx, double dy)
		{
			// Where dx is zero, the branches below decide; every direction maps into [0, 2π). E.g.
			// dx = -1, dy = -1 gives π/4 + π = 5π/4.
			double angle = Math.Atan(dy / dx);

			if (dx > 0.0 && dy >= 0.0) return angle;
			if (dx > 0.0 && dy < 0.0) return angle + this.twoPi;
			if (dx < 0.0) return angle + Math.PI;
			if (dx == 0.0 && dy > 0.0) return this.halfPi;
			if (dx == 0.0 && dy < 0.0) return this.twoPi - this.halfPi;
			// Zero-length vector.
			return 0.0;
		}

		// Исключение вершин с нулевым углом
		private int RemoveVertices(List<Point> points, double[] angles)
		{
			// Angle i sits at point i + 1, so the last angle maps to the closing point that
			// duplicates point 0.
			List<int> indices = new List<int>();
			for (int i = 0; i < angles.Length; i++)
				if (angles[i] == 1E-06)
					indices.Add(i + 1);

			int removed = 0;
			for (int i = 0; i < indices.Count; i++)
			{
				// Each earlier removal shifts later points down by one.
				int index = indices[i] - removed;

				// Removing the start or its duplicate drops point 0 and copies the new first point
				// over the last to keep the ring closed.
				if (index == 0 || index == points.Count - 1)
				{
					points.RemoveAt(0);
					points[points.Count - 1] = points[0];
				}
				else
				{
					points.RemoveAt(index);
				}

				removed++;
			}

			return removed;
		}

		// Построение списка точек без близко расположенных
		private List<Point> RemoveClosePoints(Point[] vertices)
		{
			List<Point> list = new List<Point>();

			double lastX = vertices[0].X;
			double lastY = vertices[0].Y;
			list.Add(new Point(lastX, lastY));

			// E.g. width 10 drops points closer than 0.1 to the last kept point, not to the
			// previous input point.
			double minDistance = 0.01 * this.tolerance.Width;
			int length = vertices.Length;

			for (int i = 1; i < length; i++)
			{
				double x = vertices[i].X;
				double y = vertices[i].Y;

				if (new Vector2(x - lastX, y - lastY).Length() >= minDistance)
				{
					list.Add(new Point(x, y));
					lastX = x;
					lastY = y;
				}
			}

			return list;
		}

		// Поправка решения трёхдиагональной системы с учётом угловых элементов циклической матрицы
		private void SolveCyclic(double[] lower, double[] diagonal, double[] upper, double[] solution)
		{
			// The tridiagonal solve ignores lower[0] and upper[last]. With y as the input
			// solution, the full answer is x = y + x[0]·first + x[last]·second, where first and
			// second solve the tridiagonal part with the corner terms on the right side.
			int last = diagonal.Length - 1;

			double[] rhs = new double[diagonal.Length];
			rhs[last] = -upper[last];
			double[] first = new double[diagonal.Length];
			this.SolveTridiagonal(lower, diagonal, upper, rhs, first);

			// rhs[last] is zeroed so second answers only the row-0 corner term.
			rhs[0] = -lower[0];
			rhs[last] = 0.0;
			double[] second = new double[diagonal.Length];
			this.SolveTridiagonal(lower, diagonal, upper, rhs, second);

			// Enforcing that form at rows 0 and last gives a 2×2 system, whose solution is the
			// corrected x[0] (firstFactor) and x[last] (secondFactor).
			double denominator = (1.0 - second[last]) * (1.0 - first[0]) - second[0] * first[last];
			double firstFactor = (solution[0] * (1.0 - second[last]) + solution[last] * second[0]) / denominator;
			double secondFactor = (solution[last] * (1.0 - first[0]) + solution[0] * first[last]) / denominator;

			for (int i = 0; i < diagonal.Length; i++)
			{
				solution[i] += firstFactor * first[i] + secondFactor * second[i];
			}
		}

		// Приведение углов к диапазону [0, 2π)
		private void NormalizeAngles(double[] angles)
		{
			// Inputs lie in (-π, 3π) because azimuths are in [0, 2π), so one shift of 2π is
			// enough.
			for (int i = 0; i < angles.Length; i++)
			{
				if (angles[i] < 0.0)
					angles[i] += this.twoPi;
				else if (angles[i] >= this.twoPi)
					angles[i] -= this.twoPi;
			}
		}

		// Построение циклической системы для смещений сторон
		private void BuildCyclicSystem(double[] lower, double[] diagonal, double[] upper, double[] rhs, Point[] ring, Vector2[] directions)
		{
			// upper[i] is the normal of directions[i + 1] dotted with directions[i + 2], and
			// lower[i] repeats upper[i - 1]. lower[0] = upper[last] closes the cycle.
			int last = diagonal.Length - 1;

			Vector2 segment = new Vector2(0.0, 0.0);
			Vector2 normal = new Vector2(-directions[1].Y, directions[1].X);
			double coupling = (normal % directions[2]);
			diagonal[0] = 2.0;
			upper[0] = coupling;

			for (int i = 1; i <= last; i++)
			{
				segment.X = ring[i + 1].X - ring[i].X;
				segment.Y = ring[i + 1].Y - ring[i].Y;
				// The right side of row i - 1 is the old segment ring[i]→ring[i + 1] projected on
				// directions[i].
				rhs[i - 1] = (segment % directions[i]);
				lower[i] = upper[i - 1];
				normal.AssignPerpendicular(directions[i + 1]);
				coupling = (normal % directions[i + 2]);
				diagonal[i] = 2.0;
				upper[i] = coupling;
			}

			segment.X = ring[1].X - ring[0].X;
			segment.Y = ring[1].Y - ring[0].Y;
			// The last row wraps to the first segment and directions[0].
			rhs[last] = (segment % directions[last + 1]);
			lower[0] = upper[last];
		}

		// Находим вершины спрямлённого многоугольника
		private Point[] ComputeVertices(Point[] ring, Vector2[] directions, double[] offsets)
		{
			Point[] vertices = new Point[offsets.Length + 1];
			int last = offsets.Length - 1;
			// Vertex i + 1 uses offsets i and i - 1; for i = 0 the previous offset wraps to the
			// last one.
			double offset = offsets[last];
			Vector2 normal = new Vector2(0.0, 0.0);

			for (int i = 0; i <= last; i++)
			{
				normal.AssignPerpendicular(directions[i]);
				offset += (normal % directions[i + 1]) * offsets[i];
				// At a right corner the directions are orthogonal, so along is 0.
				double along = offsets[i] * (directions[i] % directions[i + 1]);
				Vector2 shift = normal * offset + directions[i] * along;
				vertices[i + 1] = new Point(ring[i + 1].X + shift.X, ring[i + 1].Y + shift.Y);
				offset = offsets[i];
			}

			// The first point repeats the last, giving a closed ring of offsets.Length + 1 points.
			vertices[0] = vertices[offsets.Length];
			return vertices;
		}

		// Решение трёхдиагональной системы методом прогонки
		private void SolveTridiagonal(double[] lower, double[] diagonal, double[] upper, double[] rhs, double[] solution)
		{
			int size = solution.Length;
			double[] factors = new double[size];
			double[] values = new double[size];

			// Thomas algorithm without pivoting: a forward sweep, then back substitution from the
			// end. The corner terms lower[0] and upper[size - 1] never affect the result.
			factors[0] = -upper[0] / diagonal[0];
			values[0] = rhs[0] / diagonal[0];

			for (int i = 1; i < size; i++)
			{
				double scale = 1.0 / (diagonal[i] + factors[i - 1] * lower[i]);
				factors[i] = -upper[i] * scale;
				values[i] = (rhs[i] - values[i - 1] * lower[i]) * scale;
			}

			solution[size - 1] = values[size - 1];
			for (int i = size - 1; i > 0; i--)
			{
				solution[i - 1] = factors[i - 1] * solution[i] + values[i - 1];
			}
		}

		// Вычисление азимутов сторон по выровненным углам
		private double[] ComputeAzimuths(double[] azimuths, double[] angles, List<Point> points, int ringType, List<double> alignment)
		{
			int sign;
			// Outer rings (types 0 and 1) clear the alignment list, so a new outer ring never sees
			// old directions.
			if (ringType < 0)
			{
				sign = -1;
			}
			else
			{
				sign = 1;
				alignment.Clear();
			}

			List<double> result = new List<double>();
			result.Add(azimuths[0]);

			double azimuth = result[0];
			double dx = points[1].X - points[0].X;
			double dy = points[1].Y - points[0].Y;
			double weight = dx * dx + dy * dy;
			double totalWeight = weight;
			double weightedDeviation = 0.0;

			for (int i = 1; i < azimuths.Length; i++)
			{
				// Inverts the angle formula: next azimuth = previous - π + angle·sign, wrapped to
				// [0, 2π).
				azimuth = azimuth - Math.PI + angles[i - 1] * sign;
				if (azimuth < 0.0)
					azimuth += this.twoPi;
				else if (azimuth >= this.twoPi)
					azimuth -= this.twoPi;

				result.Add(azimuth);

				// Deviation of the original azimuth from the rebuilt one, wrapped into [-π, π].
				double deviation = azimuths[i] - azimuth;
				if (deviation > Math.PI)
					deviation -= this.twoPi;
				else if (deviation < -Math.PI)
					deviation += this.twoPi;

				dx = points[i + 1].X - points[i].X;
				dy = points[i + 1].Y - points[i].Y;
				// Weighted by squared side length, so long sides dominate.
				weight = dx * dx + dy * dy;
				totalWeight += weight;
				weightedDeviation += deviation * weight;
			}

			// A uniform turn by the weighted mean deviation keeps the snapped shape; e.g. if every
			// rebuilt side is 0.01 short, all turn by +0.01.
			double shift = weightedDeviation / totalWeight;
			for (int i = 0; i < result.Count; i++)
			{
				result[i] = result[i] + shift;
			}

			// The exact comparison relies on SnapAngles assigning halfPi and threeHalfPi exactly;
			// each residue mod π/2 records one direction family.
			if (ringType > 0)
			{
				for (int i = 0; i < result.Count; i++)
				{
					double angle = angles[i];
					if (angle == this.halfPi || angle == this.threeHalfPi)
					{
						double remainder = result[i];
						while (remainder >= this.halfPi)
							remainder -= this.halfPi;
						while (remainder < 0.0)
							remainder += this.halfPi;
						alignment.Add(remainder);
					}
				}

				alignment.Sort();
				return result.ToArray();
			}

			int alignmentCount = alignment.Count;
			if (ringType == 0 || alignmentCount == 0)
				return result.ToArray();

			double best = 1000000.0;
			int bestSign = 0;

			for (int i = 0; i < result.Count; i++)
			{
				double angle = angles[i];
				if (angle != this.halfPi && angle != this.threeHalfPi)
					continue;

				double remainder = result[i];
				while (remainder >= this.halfPi)
					remainder -= this.halfPi;
				while (remainder < 0.0)
					remainder += this.halfPi;

				// An exact match means the hole already shares a direction family, so the search
				// stops.
				int index = alignment.BinarySearch(remainder);
				if (index >= 0)
				{
					bestSign = 0;
					break;
				}

				index = ~index;

				// Gaps to the nearest recorded residue below and above, wrapping past either end
				// of the sorted list.
				double below;
				if (index >= 1)
					below = remainder - alignment[index - 1];
				else
					below = remainder - alignment[alignmentCount - 1] + this.halfPi;

				double above;
				if (index < alignmentCount)
					above = alignment[index] - remainder;
				else
					above = alignment[0] - remainder + this.halfPi;

				// Keeps the smallest gap over all right corners and its direction; e.g. residue
				// 0.30 with recorded 0.28 and 0.35 gives best 0.02, bestSign -1.
				if (above < below)
				{
					if (best > above)
					{
						best = above;
						bestSign = 1;
					}
				}
				else if (best > below)
				{
					best = below;
					bestSign = -1;
				}
			}

			// Also rejects NaN; turns larger than the angular tolerance are not applied.
			if (bestSign == 0 || !(best <= this.tolerance.Height))
				return result.ToArray();

			// In the example, every hole azimuth turns by -0.02.
			best *= bestSign;
			for (int i = 0; i < result.Count; i++)
			{
				result[i] = result[i] + best;
			}

			return result.ToArray();
		}

		// Привязка углов к прямым и развёрнутым с распределением невязки
		private double[] SnapAngles(double[] angles)
		{
			// A snapped value of 0.0 marks an unfixed angle; residual sums original minus fixed
			// values so it can be spread over the free angles.
			double residual = 0.0;
			int fixedCount = 0;
			double[] snapped = new double[angles.Length];
			double angleTolerance = this.tolerance.Height;

			for (int i = 0; i < angles.Length; i++)
			{
				snapped[i] = 0.0;

				// An exact zero is kept just above zero so it does not read as unfixed.
				if (angles[i] == 0.0)
				{
					snapped[i] = 1E-06;
					residual -= 1E-06;
					fixedCount++;
					continue;
				}

				double deviation = angles[i] - this.halfPi;
				if (Math.Abs(deviation) <= angleTolerance)
				{
					snapped[i] = this.halfPi;
					residual += deviation;
					fixedCount++;
				}
				else
				{
					deviation = angles[i] - this.threeHalfPi;
					if (Math.Abs(deviation) <= angleTolerance)
					{
						snapped[i] = this.threeHalfPi;
						residual += deviation;
						fixedCount++;
					}
					else
					{
						deviation = angles[i] - Math.PI;
						if (Math.Abs(deviation) <= angleTolerance)
						{
							// A run of near-straight angles is accepted only while its summed
							// deviation stays within tolerance; otherwise none of the run is
							// snapped.
							bool balanced = true;
							double sum = deviation;
							int end;
							for (end = i + 1; end < angles.Length; end++)
							{
								deviation = angles[end] - Math.PI;
								if (Math.Abs(deviation) > angleTolerance)
									break;

								sum += deviation;
								if (Math.Abs(sum) > angleTolerance)
								{
									balanced = false;
									break;
								}
							}

							if (balanced)
							{
								for (; i < end; i++)
								{
									snapped[i] = Math.PI;
									fixedCount++;
								}
								residual += sum;
							}

							// Resumes at the angle that ended the run, testing it from scratch.
							i = end - 1;
						}
					}
				}
			}

			// Nothing snapped: the caller keeps the ring unchanged.
			if (fixedCount == 0)
				return null;

			int previous = 0;
			double correction = 0.0;
			// The residual is spread evenly over free angles. Those that would cross π are pinned
			// to π, and those leaving [0, 2π] keep their value; this repeats until nothing
			// changes. E.g. 1.60 snapped to π/2 leaves ≈0.0292, so two free angles get +0.0146
			// each.
			while (previous != fixedCount)
			{
				previous = fixedCount;

				if (fixedCount == snapped.Length)
				{
					// With every angle fixed the residual has nowhere to go, so snapping fails
					// unless it is essentially zero.
					if (Math.Abs(residual) > 1E-09)
						return null;
					break;
				}

				correction = residual / (angles.Length - fixedCount);

				for (int i = 0; i < angles.Length; i++)
				{
					if (snapped[i] != 0.0)
						continue;

					double value = angles[i] + correction;
					if (angles[i] <= Math.PI && value > Math.PI)
					{
						snapped[i] = Math.PI;
						residual += angles[i] - Math.PI;
						fixedCount++;
					}
					else if (angles[i] >= Math.PI && value < Math.PI)
					{
						snapped[i] = Math.PI;
						residual += angles[i] - Math.PI;
						fixedCount++;
					}
					else if (value > this.twoPi)
					{
						snapped[i] = angles[i];
						fixedCount++;
					}
					else if (value < 0.0)
					{
						snapped[i] = angles[i];
						fixedCount++;
					}
				}
			}

			// Uses the correction from the final unchanged pass, so the angle sum matches the
			// input.
			for (int i = 0; i < angles.Length; i++)
			{
				if (snapped[i] == 0.0)
					snapped[i] = angles[i] + correction;
			}

			return snapped;
		}
	}
}
