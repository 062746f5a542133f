/*
 * Chooses planar or geodesic length measurement, each linked to a Resource key. Planar, 0, is the
 * default.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Configurator;
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Tools.Resources;

    [Serializable]
    public enum LengthMeasurementType
    {
        [LocalizedDescriptionAttribute(typeof(Resource), "LengthMeasurementType_Planar")]
        Planar = 0,
        [LocalizedDescriptionAttribute(typeof(Resource), "LengthMeasurementType_Geodesic")]
        Geodesic = 1
    }
}
