/*
 * Holds the settings PolygonCursor reads. The extent and hole flag go to the writer at Open, and
 * the Z/M flags shape rebuilt results. The spatial reference comes from the base class.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal;

#nullable disable

internal sealed class ExportOptions : SpatialReferenceBase
{
	private Envelope _extent;

	private bool _includeZ;

	private bool _includeM;

	private bool _preserveHoles;

	public Envelope Extent
	{
		get
		{
			return _extent;
		}
		set
		{
			_extent = value;
		}
	}

	public bool IncludeZ
	{
		get
		{
			return _includeZ;
		}
		set
		{
			_includeZ = value;
		}
	}

	public bool IncludeM
	{
		get
		{
			return _includeM;
		}
		set
		{
			_includeM = value;
		}
	}

	public bool PreserveHoles
	{
		get
		{
			return _preserveHoles;
		}
		set
		{
			_preserveHoles = value;
		}
	}
}
