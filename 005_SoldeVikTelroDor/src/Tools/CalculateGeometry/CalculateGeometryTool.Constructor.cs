/*
 * Builds static arrays, once per type, that UpdateOutputUnits and UpdateMeasurement offer as
 * choices.
 */
using System;
using System.Linq;

namespace SoldeVik.TelroDor.Tools.CalculateGeometry
{
    partial class CalculateGeometryTool
    {
        private static readonly Units[] LinearUnits;
        private static readonly Units[] AngularUnits;
        private static readonly Units[] UnknownUnits;
        private static readonly MeasurementType[] AllMeasurementTypes;

        static CalculateGeometryTool()
        {
            // Takes every Units value whose integer is 1 through 12.
            LinearUnits = Enum
                .GetValues(typeof(Units))
                .Cast<Units>()
                .Where(u => (int) u > 0 && (int) u <= 12)
                .ToArray();

            AngularUnits = new[] { Units.Degree };

            // A one-element array holding the zero value of Units.
            UnknownUnits = new Units[1];

            AllMeasurementTypes = (MeasurementType[]) Enum.GetValues(typeof(MeasurementType));
        }

        public CalculateGeometryTool()
        {
        }
    }
}
