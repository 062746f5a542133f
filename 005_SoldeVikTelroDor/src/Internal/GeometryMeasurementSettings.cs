using SoldeVik.TelroDor.Enums;
using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GeometryMeasurementSettings : SelectionSourceBase
    {
        public LengthMeasurementType MeasurementType;
        public Unit LengthUnit = null;
        public Unit AreaUnit = null;
        public IReadOnlyDictionary<GeometryParameter, string> ParameterFieldNames;
        public bool OverwriteValues;
    }
}
