/*
 * Lists five ways an extrusion height can be referenced to the surface, each held as an explicit
 * number from 1 to 5. No member is 0, so default(ExtrudeAltMode) names none of them.
 */
namespace SoldeVik.TelroDor.Configurator.Configs
{
    using System;
    using SoldeVik.TelroDor.Tools.Resources;

    [Serializable]
    public enum ExtrudeAltMode
    {
        [SoldeVik.TelroDor.Internal.LocalizedDescriptionAttribute(typeof(Resource), "ExtrudeAltMode_ClampToGround")]
        ClampToGround = 1,
        [SoldeVik.TelroDor.Internal.LocalizedDescriptionAttribute(typeof(Resource), "ExtrudeAltMode_RelativeToGround")]
        RelativeToGround = 2,
        [SoldeVik.TelroDor.Internal.LocalizedDescriptionAttribute(typeof(Resource), "ExtrudeAltMode_Absolute")]
        Absolute = 3,
        /// <summary>
        /// Only the first three members carry a localized description, so these two have no
        /// resource key attached.
        /// </summary>
        RelativeToSeaFloor = 4,
        ClampToSeaFloor = 5,
    }
}
