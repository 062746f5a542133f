using System.Collections.Generic;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
  internal static class AltitudeModeNames
  {
    #region Fields

    internal static readonly Dictionary<AltitudeMode, string> AltitudeModeNames2 = new Dictionary<AltitudeMode, string>
    {
      { AltitudeMode.ClampToGround, StringDecoder.Decode("", 58740) },
      { AltitudeMode.RelativeToGround, StringDecoder.Decode("", 60441) },
      { AltitudeMode.Absolute, StringDecoder.Decode("", 60702) },
      { AltitudeMode.RelativeToSeaFloor, StringDecoder.Decode("", 62728) },
      { AltitudeMode.ClampToSeaFloor, StringDecoder.Decode("", 61502) },
    };

    #endregion
  }
}
