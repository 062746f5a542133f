using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal static class UnitCatalog
    {
        public static readonly IReadOnlyCollection<Units> MetricUnits = new[] { Units.UnknownUnits, Units.Millimeters, Units.Decimeters, Units.Meters, Units.Kilometers };
        public static readonly IReadOnlyCollection<Units> LinearUnits;
        public static readonly IReadOnlyCollection<Units> GeographicUnits;
        public static readonly IReadOnlyCollection<Units> AllUnits;

        public static readonly IReadOnlyCollection<XtAreaUnits> AreaUnits;
        public static readonly IReadOnlyCollection<XtAreaUnits> ExtendedAreaUnits;
    }
}
