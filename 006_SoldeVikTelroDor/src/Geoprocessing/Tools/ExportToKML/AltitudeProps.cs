/*
 * Describes altitude as a mode, units, a field name and a numeric value. The strings default to
 * null and Value defaults to 0, and nothing checks these values against each other.
 */
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

using ArcGIS.Core.Data;

public class AltitudeProps
{
	private string mode;

	private string units;

	private string field;

	private double value;

	public string Mode
	{
		get
		{
			return this.mode;
		}
		set
		{
			this.mode = value;
		}
	}

	public string Units
	{
		get
		{
			return this.units;
		}
		set
		{
			this.units = value;
		}
	}

	public string Field
	{
		get
		{
			return this.field;
		}
		set
		{
			this.field = value;
		}
	}

	public double Value
	{
		get
		{
			return this.value;
		}
		set
		{
			this.value = value;
		}
	}
}
