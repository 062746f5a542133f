/*
 * Plain mutable settings object, derived from SelectionSourceBase, that holds length-measurement
 * options, input and output units, and a string for each GeometryParameter.
 */
using SoldeVik.TelroDor.Enums;
using ArcGIS.Core.Geometry;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GeometryMeasurementSettings : SelectionSourceBase
    {
        public LengthMeasurementType LengthMeasurementType;
        /// <summary>
        /// Both units start as null until a caller assigns them.
        /// </summary>
        public Unit InputUnit = null;
        public Unit OutputUnit = null;
        public bool UseUSSurveyAcre;
        public IReadOnlyDictionary<GeometryParameter, string> FieldNames;
        public bool OverwriteValues;
    }
}
