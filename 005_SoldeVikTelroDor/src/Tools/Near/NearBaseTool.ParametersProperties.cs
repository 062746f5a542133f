/*
 * Part of the abstract Near tool base class: a shared static table that pairs each NearParameter
 * output option with a string key, which the spider diagram tool passes to
 * ParameterStatistics.SetSelectedParameters when it records which options were chosen.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.Tools.Near;

internal abstract class NearBaseTool : BaseTool
{

    #region Fields

    /// <summary>
    /// Static, so every Near tool subclass reads the same table; it holds eleven entries, and a
    /// NearParameter value not listed here has no key.
    /// </summary>
    public static Dictionary<NearParameter, string> ParametersProperties { get; } = new()
    {
        { NearParameter.DISTANCE, "xToolsNearLocation" },
        { NearParameter.FID, "xToolsNearID" },
        { NearParameter.DATASET_PATH, "xToolsNearDatasetPath" },  // custom
        { NearParameter.POINT_X, "xToolsNearPointX" },
        { NearParameter.POINT_Y, "xToolsNearPointY" },
        { NearParameter.ANGLE, "xToolsNearAngle" },
        { NearParameter.DISTANCE_ALONG, "xToolsNearDistanceAlong" },
        { NearParameter.LINE_SIDE, "xToolsNearLineSide" },
        { NearParameter.INPUT_ID, "xToolsNearInputID" },  // custom
        { NearParameter.INPUT_X, "xToolsNearInputX" },
        { NearParameter.INPUT_Y, "xToolsNearInputY" }
    };

    #endregion

}
