/*
 * Presents an integer parameter as GPLong with a Range filter type, whose bounds come from the
 * parameter each time Filter is read.
 */
using System;
using System.Globalization;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.Geoprocessing;

public sealed class LongValueGpParameter : GpParameterBase
{
    public override string[] DataType { get; } = new string[1] { "GPLong" };

    public override string FilterType => "Range";

    public LongValueGpParameter(IntValueParameter parameter)
        : base(parameter)
    {
    }

    public override string[] Filter
    {
        get
        {
            var intValueParameter = (IntValueParameter)base.ToolParameter;
            // Equal bounds produce no range. Otherwise the bounds are written with the invariant
            // culture, so Minimum 1 and Maximum 1000 give ["1", "1000"] with no group separators
            // in any locale.
            if (intValueParameter.Minimum != intValueParameter.Maximum)
            {
                return new string[2]
                {
                    intValueParameter.Minimum.ToString(CultureInfo.InvariantCulture),
                    intValueParameter.Maximum.ToString(CultureInfo.InvariantCulture)
                };
            }

            return new string[0];
        }
    }
}
