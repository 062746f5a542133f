/*
 * Holds export settings; GeometryExporter2.BuildHeader stores Scale and the numeric Mode value in
 * its header. Defaults are 1.1 and End.
 */
using SoldeVik.Algorithms.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ExportOptions5
{
	private double scale = 1.1;

	private SeekOrigin mode = SeekOrigin.End;

	public double Scale
	{
		get
		{
			return scale;
		}
		set
		{
			scale = value;
		}
	}

	public SeekOrigin Mode
	{
		get
		{
			return mode;
		}
		set
		{
			mode = value;
		}
	}

	public bool IsClosed { get; set; }

	public bool IsFilled { get; set; }

	public bool IsSmoothed { get; set; }
}
