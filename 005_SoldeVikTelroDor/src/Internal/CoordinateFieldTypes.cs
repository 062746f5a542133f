using System.Collections.Generic;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Field types of the coordinate fields that Add XYZ writes: X and Y hold numbers, or the formatted
    /// degrees text of a DMS or DDM format; Z always holds a number.
    /// </summary>
    internal static class CoordinateFieldTypes
    {
        public static Dictionary<CoordinateParameter, FieldType> ForConvertMode(XyConvertMode mode)
        {
            FieldType planar = mode == XyConvertMode.NONE ? FieldType.Double : FieldType.String;
            return new Dictionary<CoordinateParameter, FieldType>
            {
                [CoordinateParameter.X] = planar,
                [CoordinateParameter.Y] = planar,
                [CoordinateParameter.Z] = FieldType.Double
            };
        }
    }
}
