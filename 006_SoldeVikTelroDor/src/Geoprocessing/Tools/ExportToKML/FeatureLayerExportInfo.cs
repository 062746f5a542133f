/*
 * Carries the export description for one layer: its name, dataset name, definition, field list and
 * shape type. These are plain read-write properties with no validation and no defaults other than
 * null.
 */
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Geoprocessing.Data;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;

using ArcGIS.Core.Geometry;

public class FeatureLayerExportInfo
{
	private string name;

	private string datasetName;

	private string definition;

	/// <summary>
	/// The array is stored by reference, so a caller that edits it after setting Fields changes
	/// what this object holds.
	/// </summary>
	private GPField[] fields;

	private string shapeType;

	public string Name
	{
		get
		{
			return this.name;
		}
		set
		{
			this.name = value;
		}
	}

	public string DatasetName
	{
		get
		{
			return this.datasetName;
		}
		set
		{
			this.datasetName = value;
		}
	}

	public string Definition
	{
		get
		{
			return this.definition;
		}
		set
		{
			this.definition = value;
		}
	}

	public GPField[] Fields
	{
		get
		{
			return this.fields;
		}
		set
		{
			this.fields = value;
		}
	}

	public string ShapeType
	{
		get
		{
			return this.shapeType;
		}
		set
		{
			this.shapeType = value;
		}
	}
}
