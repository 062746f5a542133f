/*
 * Presents a linear-unit parameter as GPLinearUnit and rebuilds its filter from the parameter's
 * available units each time Filter is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.Geoprocessing;

public sealed class LengthValueGpParameter : GpParameterBase
{
    public override string[] DataType { get; } = new string[1] { "GPLinearUnit" };

    public LengthValueGpParameter(LinearUnitParameter parameter)
        : base(parameter)
    {
    }

    public override string[] Filter
    {
        get
        {
            // Returns an empty filter when the stored parameter is not a LinearUnitParameter.
            if (base.ToolParameter is not LinearUnitParameter lengthValueParameter)
            {
                return new string[0];
            }

            IEnumerable<Units> source = lengthValueParameter.AvailableUnits;

            // Keeps units whose underlying value is below 13, plus Degree, in their source order.
            Units[] unitsList = (from x in source
            where (int)x < 13 || x == Units.Degree
            select x).ToArray();
            return unitsList.Select(ToGpString).ToArray();
        }
    }

    /// <summary>
    /// Degree is reported as "Decimal Degree"; every other unit uses its enum member name.
    /// </summary>
    private static string ToGpString(Units unit)
    {
        if (unit == Units.Degree)
        {
            return "Decimal Degree";
        }

        return Enum.GetName(typeof(Units), unit);
    }
}
