/*
 * Groups the options for a measurement run as plain settable properties with no validation, so
 * unset flags read false, unset nullable numbers null and InputFilter null.
 */
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

internal sealed class MeasurementSettings
{
	public bool UseInputSelection { get; set; }

	public bool PreserveShape { get; set; }

	public bool KeepOriginals { get; set; }

	public bool SnapToVertices { get; set; }

	public bool ShowLabels { get; set; }

	public LengthMeasurementType MeasurementMode { get; set; }

	public Units DistanceUnits { get; set; }

	/// <summary>
	/// Null means no tolerance was given, which is distinct from zero.
	/// </summary>
	public double? Tolerance { get; set; }

	public Units AreaUnits { get; set; }

	public bool CalculateAngle { get; set; }

	public bool MeasureAlongLine { get; set; }

	public bool IncludeLocations { get; set; }

	/// <summary>
	/// Null means no search radius, and SearchRadiusUnits is then left without a value to qualify.
	/// </summary>
	public double? SearchRadius { get; set; }

	public Units SearchRadiusUnits { get; set; }

	public ArcGIS.Core.Data.QueryFilter InputFilter { get; set; }
}
