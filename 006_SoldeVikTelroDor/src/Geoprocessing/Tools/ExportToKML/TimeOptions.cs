/*
 * Holds the time settings for export: a time source plus start and end field names. All three are
 * plain strings that default to null and are never checked against each other.
 */
using System.Collections.Concurrent;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

using ArcGIS.Core.Data;

public class TimeOptions
{
	private string timeSource;

	private string startField;

	private string endField;

	public string TimeSource
	{
		get
		{
			return this.timeSource;
		}
		set
		{
			this.timeSource = value;
		}
	}

	public string StartField
	{
		get
		{
			return this.startField;
		}
		set
		{
			this.startField = value;
		}
	}

	public string EndField
	{
		get
		{
			return this.endField;
		}
		set
		{
			this.endField = value;
		}
	}
}
