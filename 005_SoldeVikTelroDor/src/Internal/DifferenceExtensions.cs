/*
 * Extension methods give an envelope's width, height and depth as its maximum minus its minimum on
 * each axis, so an envelope whose minimum exceeds its maximum yields a negative extent.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
	internal static class DifferenceExtensions
	{
		public static Double ComputeExtentX(this IEnvelope source)
		{
			return source.XMax - source.XMin;
		}

		public static Double ComputeExtentY(this IEnvelope source)
		{
			return source.YMax - source.YMin;
		}

		public static Double ComputeExtentZ(this IEnvelope source)
		{
			return source.ZMax - source.ZMin;
		}
	}
}
