/*
 * Defines the option sets for feature statistics, output targets, field properties, field
 * statistics, hole filling, fishnets, GPX attributes and geometry types, geometry aggregation, and
 * geometry measures. Almost every member carries two attributes that pair it with the EnumRes type
 * and a resource key, one for a display name and one for a description. As a result, the text
 * shown for a member comes from resources, not from the member's identifier. Every enum is marked
 * Serializable. Some enums fix their numeric values explicitly, while others take them from
 * declaration order, so the two kinds react differently to reordering.
 */
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;
using ArcGIS.Core.Geometry;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor
{
    /// <summary>
    /// No member has an explicit value, so numbers follow declaration order: FID is 0, EXTENT_X_MIN
    /// is 1, AREA is 19, LENGTH is 20 and M_AVG is 28, for 29 members in all. Inserting a member
    /// anywhere but the end shifts every later value. For example, a new member placed before AREA
    /// would make AREA 20 instead of 19, which changes the meaning of any value already stored as a
    /// number.
    /// </summary>
    [Serializable]
    public enum FeatureStatistics
    {

        /// <summary>
        /// Each member of this enum passes the same key to both attributes, built as the enum name,
        /// an underscore and the member name. The description and the display name therefore
        /// resolve to the same resource entry.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_FID")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_FID")]
        FID,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_EXTENT_X_MIN")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_EXTENT_X_MIN")]
        EXTENT_X_MIN,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_EXTENT_X_MAX")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_EXTENT_X_MAX")]
        EXTENT_X_MAX,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_EXTENT_Y_MIN")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_EXTENT_Y_MIN")]
        EXTENT_Y_MIN,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_EXTENT_Y_MAX")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_EXTENT_Y_MAX")]
        EXTENT_Y_MAX,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_VERTICES_COUNT")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_VERTICES_COUNT")]
        VERTICES_COUNT,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_PARTS_COUNT")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_PARTS_COUNT")]
        PARTS_COUNT,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_INT_RING_COUNT")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_INT_RING_COUNT")]
        INT_RING_COUNT,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_EXT_RING_COUNT")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_EXT_RING_COUNT")]
        EXT_RING_COUNT,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_CENTER_X")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_CENTER_X")]
        CENTER_X,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_CENTER_Y")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_CENTER_Y")]
        CENTER_Y,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_NEAREST_TO_CENTER_X")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_NEAREST_TO_CENTER_X")]
        NEAREST_TO_CENTER_X,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_NEAREST_TO_CENTER_Y")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_NEAREST_TO_CENTER_Y")]
        NEAREST_TO_CENTER_Y,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_FROM_X")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_FROM_X")]
        FROM_X,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_FROM_Y")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_FROM_Y")]
        FROM_Y,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_TO_X")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_TO_X")]
        TO_X,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_TO_Y")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_TO_Y")]
        TO_Y,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_LABEL_X")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_LABEL_X")]
        LABEL_X,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_LABEL_Y")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_LABEL_Y")]
        LABEL_Y,

        /// <summary>
        /// AREA and LENGTH here are distinct from the same-named members of FieldProperties and
        /// GeometryParameter. Each enum has its own numbering, so a FeatureStatistics value cannot
        /// be cast to those enums by number and keep its meaning.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_AREA")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_AREA")]
        AREA,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_LENGTH")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_LENGTH")]
        LENGTH,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_Z")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_Z")]
        Z,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_Z_MIN")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_Z_MIN")]
        Z_MIN,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_Z_MAX")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_Z_MAX")]
        Z_MAX,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_Z_AVG")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_Z_AVG")]
        Z_AVG,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_M")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_M")]
        M,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_M_MIN")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_M_MIN")]
        M_MIN,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_M_MAX")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_M_MAX")]
        M_MAX,

        [LocalizedDescription(typeof(EnumRes), "FeatureStatistics_M_AVG")]
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatistics_M_AVG")]
        M_AVG,
    }

    /// <summary>
    /// Values are explicit (0, 1, 2), so reordering the members does not change their numbers.
    /// InputTable, at 0, is what default(FeatureStatisticsOutputType) and an unassigned field of
    /// this type hold.
    /// </summary>
    [Serializable]
    public enum FeatureStatisticsOutputType
    {
        /// <summary>
        /// Unlike FeatureStatistics, the display name and description use separate keys here, with
        /// the description key ending in _Description. Adding a member therefore needs two resource
        /// entries.
        /// </summary>
        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatisticsOutputType_InputTable")]
        [LocalizedDescription(typeof(EnumRes), "FeatureStatisticsOutputType_InputTable_Description")]
        InputTable = 0,

        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatisticsOutputType_NewTable")]
        [LocalizedDescription(typeof(EnumRes), "FeatureStatisticsOutputType_NewTable_Description")]
        NewTable = 1,

        [LocalizedDisplayName(typeof(EnumRes), "FeatureStatisticsOutputType_NewFeatureClass")]
        [LocalizedDescription(typeof(EnumRes), "FeatureStatisticsOutputType_NewFeatureClass_Description")]
        NewFeatureClass = 2,
    }

    /// <summary>
    /// Numbering starts at 1, so 0, the value of default(FieldProperties) and of any unassigned
    /// field of this type, matches no member. Enum.IsDefined returns false for it, and ToString
    /// yields "0" rather than a name.
    /// </summary>
    [Serializable]
    public enum FieldProperties
    {
        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_NAME")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_NAME")]
        NAME = 1,

        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_ALIAS")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_ALIAS")]
        ALIAS = 2,

        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_TYPE")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_TYPE")]
        TYPE = 3,

        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_LENGTH")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_LENGTH")]
        LENGTH = 4,

        /// <summary>
        /// The member is named PRECISION, but both attributes read the FieldProperties_DECIMALS
        /// key. The text shown for it follows that resource entry, and renaming the member leaves
        /// the key unchanged.
        /// </summary>
        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_DECIMALS")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_DECIMALS")]
        PRECISION = 5,

        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_SCALE")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_SCALE")]
        SCALE = 6,

        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_DEFAULT")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_DEFAULT")]
        DEFAULT = 7,

        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_EDITABLE")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_EDITABLE")]
        EDITABLE = 8,

        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_REQUIRED")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_REQUIRED")]
        REQUIRED = 9,

        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_NULLABLE")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_NULLABLE")]
        NULLABLE = 10,

        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_GEOMETRY_TYPE")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_GEOMETRY_TYPE")]
        GEOMETRY_TYPE = 11,

        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_SPATIAL_REFERENCE")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_SPATIAL_REFERENCE")]
        SPATIAL_REFERENCE = 12,

        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_HAS_Z")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_HAS_Z")]
        HAS_Z = 13,

        [LocalizedDisplayName(typeof(EnumRes), "FieldProperties_HAS_M")]
        [LocalizedDescription(typeof(EnumRes), "FieldProperties_HAS_M")]
        HAS_M = 14
    }

    /// <summary>
    /// Like FieldProperties, numbering runs from 1 to 12, so default(FieldStatistics), which is 0,
    /// has no name. The explicit values keep each member's number fixed even if entries are
    /// rearranged.
    /// </summary>
    [Serializable]
    public enum FieldStatistics
    {
        [LocalizedDisplayName(typeof(EnumRes), "FieldStatistics_FIRST")]
        [LocalizedDescription(typeof(EnumRes), "FieldStatistics_FIRST")]
        FIRST = 1,
        [LocalizedDisplayName(typeof(EnumRes), "FieldStatistics_LAST")]
        [LocalizedDescription(typeof(EnumRes), "FieldStatistics_LAST")]
        LAST = 2,
        [LocalizedDisplayName(typeof(EnumRes), "FieldStatistics_NULLS")]
        [LocalizedDescription(typeof(EnumRes), "FieldStatistics_NULLS")]
        NULLS = 3,
        [LocalizedDisplayName(typeof(EnumRes), "FieldStatistics_MIN")]
        [LocalizedDescription(typeof(EnumRes), "FieldStatistics_MIN")]
        MIN = 4,
        [LocalizedDisplayName(typeof(EnumRes), "FieldStatistics_MAX")]
        [LocalizedDescription(typeof(EnumRes), "FieldStatistics_MAX")]
        MAX = 5,
        [LocalizedDisplayName(typeof(EnumRes), "FieldStatistics_RANGE")]
        [LocalizedDescription(typeof(EnumRes), "FieldStatistics_RANGE")]
        RANGE = 6,
        [LocalizedDisplayName(typeof(EnumRes), "FieldStatistics_SUM")]
        [LocalizedDescription(typeof(EnumRes), "FieldStatistics_SUM")]
        SUM = 7,
        /// <summary>
        /// AVERAGE takes its text from the FieldStatistics_MEAN key, so the resource key and the
        /// member identifier differ here.
        /// </summary>
        [LocalizedDisplayName(typeof(EnumRes), "FieldStatistics_MEAN")]
        [LocalizedDescription(typeof(EnumRes), "FieldStatistics_MEAN")]
        AVERAGE = 8,
        [LocalizedDisplayName(typeof(EnumRes), "FieldStatistics_STDEV")]
        [LocalizedDescription(typeof(EnumRes), "FieldStatistics_STDEV")]
        STDEV = 9,
        [LocalizedDisplayName(typeof(EnumRes), "FieldStatistics_COUNT")]
        [LocalizedDescription(typeof(EnumRes), "FieldStatistics_COUNT")]
        COUNT = 10,
        [LocalizedDisplayName(typeof(EnumRes), "FieldStatistics_VARIANCE")]
        [LocalizedDescription(typeof(EnumRes), "FieldStatistics_VARIANCE")]
        VARIANCE = 11,
        [LocalizedDisplayName(typeof(EnumRes), "FieldStatistics_DUPLICATES")]
        [LocalizedDescription(typeof(EnumRes), "FieldStatistics_DUPLICATES")]
        DUPLICATES = 12,
    }

    /// <summary>
    /// Neither member carries the localized attributes, so reflection over these members finds no
    /// resource key, and any text for them has to come from somewhere other than EnumRes. By
    /// declaration order, FILL_IN_HOLES is 0 and is the default.
    /// </summary>
    [Serializable]
    public enum FillInHolesType
    {
        FILL_IN_HOLES,
        DONT_FILL_IN_HOLES,
    }

    /// <summary>
    /// The values are implicit, so HEXAGONAL is 0 and the default, and RECTANGULAR is 1. Swapping
    /// the two declarations would swap their numbers.
    /// </summary>
    [Serializable]
    public enum FishnetCellShape
    {
        [LocalizedDescription(typeof(EnumRes), "FishnetCellShape_HEXAGONAL")]
        [LocalizedDisplayName(typeof(EnumRes), "FishnetCellShape_HEXAGONAL")]
        HEXAGONAL,

        [LocalizedDescription(typeof(EnumRes), "FishnetCellShape_RECTANGULAR")]
        [LocalizedDisplayName(typeof(EnumRes), "FishnetCellShape_RECTANGULAR")]
        RECTANGULAR,
    }

    /// <summary>
    /// Only 3 and 4 are defined. default(FishnetGeometryType), which is 0, and any cast from 1 or 2
    /// produce values that have no name and fail Enum.IsDefined.
    /// </summary>
    [Serializable]
    public enum FishnetGeometryType
    {
        /// <summary>
        /// Besides the two resource keys, each member carries a SettingIdentifier string. This
        /// string is independent of both the member name and the resource keys, so renaming the
        /// member changes neither it nor the localized text.
        /// </summary>
        [LocalizedDisplayName(typeof(EnumRes), "FishnetGeometryType_POLYLINE")]
        [LocalizedDescription(typeof(EnumRes), "FishnetGeometryType_POLYLINE_Description")]
        [SettingIdentifier("XTools_Geometry_Polyline")]
        POLYLINE = 3,

        [LocalizedDisplayName(typeof(EnumRes), "FishnetGeometryType_POLYGON")]
        [LocalizedDescription(typeof(EnumRes), "FishnetGeometryType_POLYGON_Description")]
        [SettingIdentifier("XTools_Geometry_Polygon")]
        POLYGON = 4,
    }

    /// <summary>
    /// The values are implicit, 0 through 5, with Name as the default. Here the display-name
    /// attribute reads the key ending in _Description, while the description attribute reads the
    /// plain key.
    /// </summary>
    [Serializable]
    public enum GPXAttributeTypes
    {
        [LocalizedDescription(typeof(EnumRes), "GPXAttributeTypes_NAME")]
        [LocalizedDisplayName(typeof(EnumRes), "GPXAttributeTypes_NAME_Description")]
        Name,
        /// <summary>
        /// Descr reads the GPXAttributeTypes_DESCRIPTION keys, and Time further down reads the
        /// DATETIME keys. The resource entries therefore cannot be found by searching for the
        /// member identifier.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "GPXAttributeTypes_DESCRIPTION")]
        [LocalizedDisplayName(typeof(EnumRes), "GPXAttributeTypes_DESCRIPTION_Description")]
        Descr,
        [LocalizedDescription(typeof(EnumRes), "GPXAttributeTypes_COMMENT")]
        [LocalizedDisplayName(typeof(EnumRes), "GPXAttributeTypes_COMMENT_Description")]
        Comment,
        [LocalizedDescription(typeof(EnumRes), "GPXAttributeTypes_SYMBOL")]
        [LocalizedDisplayName(typeof(EnumRes), "GPXAttributeTypes_SYMBOL_Description")]
        Symbol,
        [LocalizedDescription(typeof(EnumRes), "GPXAttributeTypes_DATETIME")]
        [LocalizedDisplayName(typeof(EnumRes), "GPXAttributeTypes_DATETIME_Description")]
        Time,
        [LocalizedDescription(typeof(EnumRes), "GPXAttributeTypes_ELEVATION")]
        [LocalizedDisplayName(typeof(EnumRes), "GPXAttributeTypes_ELEVATION_Description")]
        Elevation
    }

    /// <summary>
    /// Explicit values 0 through 4 match the current declaration order and keep each member's
    /// number fixed if the list is reordered. WAYPOINT, at 0, is the default. The member names are
    /// singular, while the resource keys use plural forms such as WAYPOINTS.
    /// </summary>
    [Serializable]
    public enum GPXGeometryTypes
    {
        [LocalizedDescription(typeof(EnumRes), "GPXGeometryTypes_WAYPOINTS")]
        [LocalizedDisplayName(typeof(EnumRes), "GPXGeometryTypes_WAYPOINTS_Description")]
        WAYPOINT = 0,
        [LocalizedDescription(typeof(EnumRes), "GPXGeometryTypes_ROUTEPOINTS")]
        [LocalizedDisplayName(typeof(EnumRes), "GPXGeometryTypes_ROUTEPOINTS_Description")]
        ROUTEPOINT = 1,
        [LocalizedDescription(typeof(EnumRes), "GPXGeometryTypes_ROUTES")]
        [LocalizedDisplayName(typeof(EnumRes), "GPXGeometryTypes_ROUTES_Description")]
        ROUTE = 2,
        [LocalizedDescription(typeof(EnumRes), "GPXGeometryTypes_TRACKPOINTS")]
        [LocalizedDisplayName(typeof(EnumRes), "GPXGeometryTypes_TRACKPOINTS_Description")]
        TRACKPOINT = 3,
        [LocalizedDescription(typeof(EnumRes), "GPXGeometryTypes_TRACKS")]
        [LocalizedDisplayName(typeof(EnumRes), "GPXGeometryTypes_TRACKS_Description")]
        TRACK = 4
    }

    /// <summary>
    /// The values are implicit, 0 through 5 in declaration order, so NO is 0 and is also what an
    /// unassigned field of this type holds. As in GPXAttributeTypes, the display-name attribute
    /// reads the _Description key and the description attribute reads the plain key.
    /// </summary>
    [Serializable]
    public enum GeometryAggregationType
    {
        [LocalizedDescription(typeof(EnumRes), "GeometryAggregationType_NO")]
        [LocalizedDisplayName(typeof(EnumRes), "GeometryAggregationType_NO_Description")]
        NO,

        [LocalizedDescription(typeof(EnumRes), "GeometryAggregationType_MULTIPART")]
        [LocalizedDisplayName(typeof(EnumRes), "GeometryAggregationType_MULTIPART_Description")]
        MULTIPART,

        [LocalizedDescription(typeof(EnumRes), "GeometryAggregationType_CONVEX_HULL")]
        [LocalizedDisplayName(typeof(EnumRes), "GeometryAggregationType_CONVEX_HULL_Description")]
        CONVEX_HULL,

        [LocalizedDescription(typeof(EnumRes), "GeometryAggregationType_DETAILED_CONVEX_HULL")]
        [LocalizedDisplayName(typeof(EnumRes), "GeometryAggregationType_DETAILED_CONVEX_HULL_Description")]
        DETAILED_CONVEX_HULL,

        [LocalizedDescription(typeof(EnumRes), "GeometryAggregationType_POLYLINE")]
        [LocalizedDisplayName(typeof(EnumRes), "GeometryAggregationType_POLYLINE_Description")]
        POLYLINE,

        [LocalizedDescription(typeof(EnumRes), "GeometryAggregationType_POLYGON")]
        [LocalizedDisplayName(typeof(EnumRes), "GeometryAggregationType_POLYGON_Description")]
        POLYGON,
    }

    /// <summary>
    /// Explicit values 0 through 4 make LENGTH the default. Each member passes the same key to both
    /// attributes, following the enum-underscore-member pattern used in FeatureStatistics.
    /// </summary>
    [Serializable]
    public enum GeometryParameter
    {
        [LocalizedDisplayName(typeof(EnumRes), "GeometryParameter_LENGTH")]
        [LocalizedDescription(typeof(EnumRes), "GeometryParameter_LENGTH")]
        LENGTH = 0,

        [LocalizedDisplayName(typeof(EnumRes), "GeometryParameter_PERIMETER")]
        [LocalizedDescription(typeof(EnumRes), "GeometryParameter_PERIMETER")]
        PERIMETER = 1,

        [LocalizedDisplayName(typeof(EnumRes), "GeometryParameter_AREA")]
        [LocalizedDescription(typeof(EnumRes), "GeometryParameter_AREA")]
        AREA = 2,

        [LocalizedDisplayName(typeof(EnumRes), "GeometryParameter_ACRES")]
        [LocalizedDescription(typeof(EnumRes), "GeometryParameter_ACRES")]
        ACRES = 3,

        [LocalizedDisplayName(typeof(EnumRes), "GeometryParameter_HECTARES")]
        [LocalizedDescription(typeof(EnumRes), "GeometryParameter_HECTARES")]
        HECTARES = 4
    }
}
