/*
 * Holds the label settings for export as three independent strings: label source, label field and
 * labels location. Nothing checks that they agree or are set, so each stays null until it is
 * assigned.
 */
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

using ArcGIS.Core.Data;

public class LabelOptions
{
	private string labelSource;

	private string labelField;

	private string labelsLocation;

	public string LabelSource
	{
		get
		{
			return this.labelSource;
		}
		set
		{
			this.labelSource = value;
		}
	}

	public string LabelField
	{
		get
		{
			return this.labelField;
		}
		set
		{
			this.labelField = value;
		}
	}

	public string LabelsLocation
	{
		get
		{
			return this.labelsLocation;
		}
		set
		{
			this.labelsLocation = value;
		}
	}
}
