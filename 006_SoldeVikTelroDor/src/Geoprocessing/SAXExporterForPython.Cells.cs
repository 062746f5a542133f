// The exporter's other half, written from Export's call: the style and text of one cell.
using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Geoprocessing
{
    public sealed partial class SAXExporterForPython
    {
        // Numbers and dates in the invariant culture (dates as the day numbers the date style shows), null as an empty cell.
        private (int, string) _computeStyleIndexAndDataTypeForCell(object value)
        {
            switch (value)
            {
                case null:
                case DBNull:
                    return (0, string.Empty);
                case DateTime date:
                    return (OpenXmlHelper.DateStyleIndex, date.ToOADate().ToString(_culture));
                case IFormattable formattable:
                    return (0, formattable.ToString(null, _culture));
                default:
                    return (0, value.ToString());
            }
        }
    }
}
