/*
 * Five serializable choices whose explicit values do not follow the order written: MLPD is
 * declared first but is 4, then CRLT 1, LRCT 2, LRLT 3 and QRLT 5. Each carries a localized name,
 * a description and a SettingIdentifier.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;

namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum RegressionMethod
    {
        /// <summary>
        /// Because the values are explicit, reordering these lines changes no stored number.
        /// Enum.GetValues lists members by value, so CRLT comes first and MLPD fourth, and 0 names
        /// no member.
        /// </summary>
        [LocalizedDisplayName(typeof(EnumRes), "RegressionMethod_MLPD")]
        [LocalizedDescription(typeof(EnumRes), "RegressionMethod_MLPD_Description")]
        [SettingIdentifier("XTools_CreateGridFromPoints_Method_MLPD")]
        MLPD = 4,
        [LocalizedDisplayName(typeof(EnumRes), "RegressionMethod_CRLT")]
        [LocalizedDescription(typeof(EnumRes), "RegressionMethod_CRLT_Description")]
        [SettingIdentifier("XTools_CreateGridFromPoints_Method_CRLT")]
        CRLT = 1,
        [LocalizedDisplayName(typeof(EnumRes), "RegressionMethod_LRCT")]
        [LocalizedDescription(typeof(EnumRes), "RegressionMethod_LRCT_Description")]
        [SettingIdentifier("XTools_CreateGridFromPoints_Method_LRCT")]
        LRCT = 2,
        [LocalizedDisplayName(typeof(EnumRes), "RegressionMethod_LRLT")]
        [LocalizedDescription(typeof(EnumRes), "RegressionMethod_LRLT_Description")]
        [SettingIdentifier("XTools_CreateGridFromPoints_Method_LRLT")]
        LRLT = 3,
        [LocalizedDisplayName(typeof(EnumRes), "RegressionMethod_QRLT")]
        [LocalizedDescription(typeof(EnumRes), "RegressionMethod_QRLT_Description")]
        [SettingIdentifier("XTools_CreateGridFromPoints_Method_QRLT")]
        QRLT = 5
    };

}
