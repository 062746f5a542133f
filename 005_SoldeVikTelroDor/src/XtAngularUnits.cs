/*
 * Lists the angular units a user can choose. Each unit carries a localized display name and
 * description, looked up by resource key, and a conversion factor attribute. The member numbers
 * are explicit and not contiguous, so converting to and from int depends on these numbers, not on
 * declaration order.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor
{
    /// <summary>
    /// This enum defines all the possible AngularUnits, with the codes of the ESRI esriSRUnit2Type constants
    /// </summary>
    [Serializable]
    public enum XtAngularUnits
    {
        /// <summary>
        /// The factor is radians per unit. Radian has 1 and Degree has pi/180, so 90 degrees times
        /// 0.0174532925 gives about 1.5708.
        /// </summary>
        [LocalizedDisplayName(typeof(Properties.Resources), "XtAngularUnits_Radian")]
        [LocalizedDescription(typeof(Properties.Resources), "XtAngularUnits_Radian")]
        [ConversionFactorAttribute(1d)]
        Radian = 9101,
        [LocalizedDisplayName(typeof(Properties.Resources), "XtAngularUnits_Degree")]
        [LocalizedDescription(typeof(Properties.Resources), "XtAngularUnits_Degree")]
        [ConversionFactorAttribute(0.017453292519943295)]
        Degree = 9102,
        /// <summary>
        /// From ArcMinute onward every factor is NaN, and NaN carries through arithmetic. Any value
        /// multiplied by one of these factors comes out NaN, so callers test with double.IsNaN.
        /// </summary>
        [LocalizedDisplayName(typeof(Properties.Resources), "XtAngularUnits_ArcMinute")]
        [LocalizedDescription(typeof(Properties.Resources), "XtAngularUnits_ArcMinute")]
        [ConversionFactorAttribute(double.NaN)]
        ArcMinute = 9103,
        [LocalizedDisplayName(typeof(Properties.Resources), "XtAngularUnits_ArcSecond")]
        [LocalizedDescription(typeof(Properties.Resources), "XtAngularUnits_ArcSecond")]
        [ConversionFactorAttribute(double.NaN)]
        ArcSecond = 9104,
        [LocalizedDisplayName(typeof(Properties.Resources), "XtAngularUnits_Grad")]
        [LocalizedDescription(typeof(Properties.Resources), "XtAngularUnits_Grad")]
        [ConversionFactorAttribute(double.NaN)]
        Grad = 9105,
        [LocalizedDisplayName(typeof(Properties.Resources), "XtAngularUnits_Gon")]
        [LocalizedDescription(typeof(Properties.Resources), "XtAngularUnits_Gon")]
        [ConversionFactorAttribute(double.NaN)]
        Gon = 9106,
        /// <summary>
        /// Codes jump from 9106 to 9109 and from 9109 to 9112. Casting an int that falls in a gap,
        /// such as 9107, yields a value that Enum.IsDefined rejects.
        /// </summary>
        [LocalizedDisplayName(typeof(Properties.Resources), "XtAngularUnits_Microradian")]
        [LocalizedDescription(typeof(Properties.Resources), "XtAngularUnits_Microradian")]
        [ConversionFactorAttribute(double.NaN)]
        Microradian = 9109,
        [LocalizedDisplayName(typeof(Properties.Resources), "XtAngularUnits_CentesimalArcMinute")]
        [LocalizedDescription(typeof(Properties.Resources), "XtAngularUnits_CentesimalArcMinute")]
        [ConversionFactorAttribute(double.NaN)]
        CentesimalArcMinute = 9112,
        [LocalizedDisplayName(typeof(Properties.Resources), "XtAngularUnits_CentesimalArcSecond")]
        [LocalizedDescription(typeof(Properties.Resources), "XtAngularUnits_CentesimalArcSecond")]
        [ConversionFactorAttribute(double.NaN)]
        CentesimalArcSecond = 9113,
        [LocalizedDisplayName(typeof(Properties.Resources), "XtAngularUnits_Mil")]
        [LocalizedDescription(typeof(Properties.Resources), "XtAngularUnits_Mil")]
        [ConversionFactorAttribute(double.NaN)]
        Mil = 9114
    }
}
