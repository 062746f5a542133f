/*
 * Lists where a point is placed on a feature. Each member has a setting identifier, a display name
 * and a description from Resource. The values fall in three separate ranges: 1–2, 1001–1002 and
 * 2001. No member is 0, so default(PointLocation) names none of them.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Configurator;
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Tools.Resources;

    [Serializable]
    public enum PointLocation
    {
        /// <summary>
        /// Setting identifiers do not follow the member names (START uses FromPoint, END uses
        /// ToPoint), so keep each identifier string exactly as it is.
        /// </summary>
        [SettingIdentifierAttribute("XTools_Features2Centroids_CenterPoint")]
        [LocalizedDisplayNameAttribute(typeof(Resource), "PointLocation_CENTER")]
        [LocalizedDescriptionAttribute(typeof(Resource), "PointLocation_CENTER_Description")]
        CENTER = 1,
        [SettingIdentifierAttribute("XTools_Features2Centroids_NearestToCenterPoint")]
        [LocalizedDisplayNameAttribute(typeof(Resource), "PointLocation_NEAREST_TO_CENTER")]
        [LocalizedDescriptionAttribute(typeof(Resource), "PointLocation_NEAREST_TO_CENTER_Description")]
        NEAREST_TO_CENTER = 2,
        /// <summary>
        /// START and END start a second block at 1001 rather than following on from
        /// NEAREST_TO_CENTER at 3.
        /// </summary>
        [SettingIdentifierAttribute("XTools_Features2Centroids_FromPoint")]
        [LocalizedDisplayNameAttribute(typeof(Resource), "PointLocation_START")]
        [LocalizedDescriptionAttribute(typeof(Resource), "PointLocation_START_Description")]
        START = 1001,
        [SettingIdentifierAttribute("XTools_Features2Centroids_ToPoint")]
        [LocalizedDisplayNameAttribute(typeof(Resource), "PointLocation_END")]
        [LocalizedDescriptionAttribute(typeof(Resource), "PointLocation_END_Description")]
        END = 1002,
        /// <summary>
        /// LABEL is 2001. A new member needs a value that no member already uses.
        /// </summary>
        [SettingIdentifierAttribute("XTools_Features2Centroids_LabelPoint")]
        [LocalizedDisplayNameAttribute(typeof(Resource), "PointLocation_LABEL")]
        [LocalizedDescriptionAttribute(typeof(Resource), "PointLocation_LABEL_Description")]
        LABEL = 2001,
    }
}
