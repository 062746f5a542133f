/*
 * Names eleven serializable options, each with a localized display name and description read from
 * EnumRes under keys of the form NearParameter_<member>, with a _Description suffix for the
 * description. No member has an explicit value, so they number 0 to 10 in the order written.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum NearParameter
    {
        /// <summary>
        /// DISTANCE is 0, so it is also the value of any field or array slot of this type that is
        /// never assigned.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "NearParameter_DISTANCE_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "NearParameter_DISTANCE")]
        DISTANCE,
        [LocalizedDescription(typeof(EnumRes), "NearParameter_DISTANCE_ALONG_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "NearParameter_DISTANCE_ALONG")]
        DISTANCE_ALONG,
        [LocalizedDescription(typeof(EnumRes), "NearParameter_FID_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "NearParameter_FID")]
        FID,
        [LocalizedDescription(typeof(EnumRes), "NearParameter_DATASET_PATH_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "NearParameter_DATASET_PATH")]
        DATASET_PATH,
        [LocalizedDescription(typeof(EnumRes), "NearParameter_POINT_X_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "NearParameter_POINT_X")]
        POINT_X,
        [LocalizedDescription(typeof(EnumRes), "NearParameter_POINT_Y_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "NearParameter_POINT_Y")]
        POINT_Y,
        [LocalizedDescription(typeof(EnumRes), "NearParameter_ANGLE_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "NearParameter_ANGLE")]
        ANGLE,
        [LocalizedDescription(typeof(EnumRes), "NearParameter_LINE_SIDE_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "NearParameter_LINE_SIDE")]
        LINE_SIDE,
        /// <summary>
        /// INPUT_ID, INPUT_X and INPUT_Y are 8, 9 and 10. Adding a member anywhere but after
        /// INPUT_Y renumbers every member below it and changes what any value already stored as a
        /// number means.
        /// </summary>
        [LocalizedDescription(typeof(EnumRes), "NearParameter_INPUT_ID_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "NearParameter_INPUT_ID")]
        INPUT_ID,
        [LocalizedDescription(typeof(EnumRes), "NearParameter_INPUT_X_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "NearParameter_INPUT_X")]
        INPUT_X,
        [LocalizedDescription(typeof(EnumRes), "NearParameter_INPUT_Y_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "NearParameter_INPUT_Y")]
        INPUT_Y
    }

}
