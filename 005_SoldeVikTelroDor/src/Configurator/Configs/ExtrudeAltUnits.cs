/*
 * Lists the two height units, numbered 1 and 2, each linked to a key in Resource; a zero value
 * matches neither unit.
 */
namespace SoldeVik.TelroDor.Configurator.Configs
{
    using System;
    using SoldeVik.TelroDor.Tools.Resources;

    [Serializable]
    public enum ExtrudeAltUnits
    {
        [SoldeVik.TelroDor.Internal.LocalizedDescriptionAttribute(typeof(Resource), "ExtrudeAltUnits_Meters")]
        Meters = 1,
        [SoldeVik.TelroDor.Internal.LocalizedDescriptionAttribute(typeof(Resource), "ExtrudeAltUnits_Feet")]
        Feet = 2
    }
}
