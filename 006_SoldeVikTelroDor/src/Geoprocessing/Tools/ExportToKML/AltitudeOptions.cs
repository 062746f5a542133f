/*
 * Groups the altitude source string, an extrude flag that defaults to false, and an AltitudeProps
 * object. Props is held by reference and stays null until it is set, so readers must check it.
 */
using System.Collections.Concurrent;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

using ArcGIS.Core.Data;

public class AltitudeOptions
{
	private string altitudeSource;

	private bool extrude;

	private AltitudeProps props;

	public string AltitudeSource
	{
		get
		{
			return this.altitudeSource;
		}
		set
		{
			this.altitudeSource = value;
		}
	}

	public bool Extrude
	{
		get
		{
			return this.extrude;
		}
		set
		{
			this.extrude = value;
		}
	}

	public AltitudeProps Props
	{
		get
		{
			return this.props;
		}
		set
		{
			this.props = value;
		}
	}
}
