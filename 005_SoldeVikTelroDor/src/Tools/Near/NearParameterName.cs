namespace SoldeVik.TelroDor.Tools.Near;

/// <summary>
/// The names of the Near tool's parameters, which its update, new table and spider diagram tools pick from it.
/// </summary>
internal static class NearParameterName
{
    public const string _IN_FEATURES = "in_features";
    public const string _CANDIDATE_FEATURES = "near_features";
    public const string OUTPUT_TYPE = "output_type";
    public const string _METHOD = "method";
    public const string _SEARCH_RADIUS = "search_radius";
    public const string _DISTANCE_UNIT = "distance_unit";
    public const string _CLOSEST_COUNT = "closest_count";
    public const string _EXT_PROPERTIES = "near_fields";
    public const string _OUTPUT_FEATURE_CLASS = "out_feature_class";
    public const string _OUTPUT_TABLE_PATH = "out_table";
}
