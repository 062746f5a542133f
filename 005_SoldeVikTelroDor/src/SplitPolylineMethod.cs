/*
 * Lists seven polyline split methods, each tagged with a localized description and display name
 * taken from the same resource key. The binary literals run from 1 to 7 in order, so they are
 * ordinary ordinal values, not bit flags, and the type has no Flags attribute.
 */
namespace SoldeVik.TelroDor
{
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;
    using System;

    /// <summary>Defines the Split Polyline method to use.</summary>
    [Serializable]
    public enum SplitPolylineMethod
    {
            /// <summary>
            /// Zero is not assigned to any member, so a default-initialized value of this enum
            /// matches none of the named methods.
            /// </summary>
            [LocalizedDescription(typeof(EnumRes), "SplitPolylineMethod_AT_ALL_VERTICES")]
            [LocalizedDisplayName(typeof(EnumRes), "SplitPolylineMethod_AT_ALL_VERTICES")]
            AT_ALL_VERTICES = 0b1,
            [LocalizedDescription(typeof(EnumRes), "SplitPolylineMethod_INTO_SPECIFIED_SEGMENTS")]
            [LocalizedDisplayName(typeof(EnumRes), "SplitPolylineMethod_INTO_SPECIFIED_SEGMENTS")]
            INTO_SPECIFIED_SEGMENTS = 0b10,
            /// <summary>
            /// 0b11 is 3, which has the same bits as AT_ALL_VERTICES | INTO_SPECIFIED_SEGMENTS, so
            /// members cannot be combined with bitwise OR and still be told apart.
            /// </summary>
            [LocalizedDescription(typeof(EnumRes), "SplitPolylineMethod_INTO_EQUAL_SEGMENTS")]
            [LocalizedDisplayName(typeof(EnumRes), "SplitPolylineMethod_INTO_EQUAL_SEGMENTS")]
            INTO_EQUAL_SEGMENTS = 0b11,
            [LocalizedDescription(typeof(EnumRes), "SplitPolylineMethod_AT_INTERSECTIONS")]
            [LocalizedDisplayName(typeof(EnumRes), "SplitPolylineMethod_AT_INTERSECTIONS")]
            AT_INTERSECTIONS = 0b100,
            [LocalizedDescription(typeof(EnumRes), "SplitPolylineMethod_BY_ANOTHER_LAYER")]
            [LocalizedDisplayName(typeof(EnumRes), "SplitPolylineMethod_BY_ANOTHER_LAYER")]
            BY_ANOTHER_LAYER = 0b101,
            [LocalizedDescription(typeof(EnumRes), "SplitPolylineMethod_AT_ALL_DIRECTIONS_CHANGE_POINTS")]
            [LocalizedDisplayName(typeof(EnumRes), "SplitPolylineMethod_AT_ALL_DIRECTIONS_CHANGE_POINTS")]
            AT_ALL_DIRECTIONS_CHANGE_POINTS = 0b110,
            [LocalizedDescription(typeof(EnumRes), "SplitPolylineMethod_AT_SLOPE_CHANGE_POINTS")]
            [LocalizedDisplayName(typeof(EnumRes), "SplitPolylineMethod_AT_SLOPE_CHANGE_POINTS")]
            AT_SLOPE_CHANGE_POINTS = 0b111
        }
}
