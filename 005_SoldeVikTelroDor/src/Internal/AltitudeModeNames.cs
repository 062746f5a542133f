/*
 * Maps each of the five AltitudeMode values to a string returned by StringResourceDecoder, built
 * once when the class is first used.
 */
using System.Collections.Generic;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
  internal static class AltitudeModeNames
  {
    #region Fields

    /// <summary>
    /// FindKeyByValue-style reverse lookups return the first matching pair, so two equal strings
    /// here would hide one mode.
    /// </summary>
    internal static readonly Dictionary<AltitudeMode, string> AltitudeModeNames2 = new Dictionary<AltitudeMode, string>
    {
      { AltitudeMode.ClampToGround, StringResourceDecoder.Decrypt("", 58740) },
      { AltitudeMode.RelativeToGround, StringResourceDecoder.Decrypt("", 60441) },
      { AltitudeMode.Absolute, StringResourceDecoder.Decrypt("", 60702) },
      { AltitudeMode.RelativeToSeaFloor, StringResourceDecoder.Decrypt("", 62728) },
      { AltitudeMode.ClampToSeaFloor, StringResourceDecoder.Decrypt("", 61502) },
    };

    #endregion
  }
}
