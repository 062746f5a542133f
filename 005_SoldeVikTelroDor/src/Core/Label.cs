namespace SoldeVik.TelroDor.Core;

/// <summary>
/// Names the GPX tools give their parameters, the fields of the GPX attributes and the feature classes of the GPX feature types.
/// </summary>
internal static class Label
{
    public const string NAME = "Name";
    public const string DESCRIPTION = "Descr";
    public const string COMMENT = "Comment";
    public const string SYMBOL = "Symbol";
    public const string TIMESTAMP = "Time";
    public const string ELEVATION = "Elevation";

    public const string WAYPOINT = "Waypoints";
    public const string ROUTEPOINT = "RoutePoints";
    public const string ROUTE = "Routes";
    public const string TRACKPOINT = "TrackPoints";
    public const string TRACK = "Tracks";

    public const string PARAMETER_GPX_NAME = "in_gpx_file";
    public const string PARAMETER_OUTPUT_STORAGE_NAME = "out_storage";
    public const string PARAMETER_GEOMETRY_TYPES_NAME = "geometry_types";
    public const string PARAMETER_ATTRIBUTE_TYPES_NAME = "attribute_types";
    public const string PARAMETER_KEEP_ADDITIONAL_ATTRIBUTES_NAME = "keep_additional_attributes";
    public const string PARAMETER_TIMEZONE_NAME = "time_zone";
    public const string PARAMETER_COORD_SYS_NAME = "coordinate_system";
}
