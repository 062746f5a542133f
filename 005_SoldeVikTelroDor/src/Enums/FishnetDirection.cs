/*
 * Lists the four corners that a fishnet can start from, each linked to a Resource key.
 * FromUpperLeft, 0, is the default.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Configurator;
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Tools.Resources;

    [Serializable]
    public enum FishnetDirection
    {
        /// <summary>
        /// The values run 0 to 3 in declaration order.
        /// </summary>
        [LocalizedDescriptionAttribute(typeof(Resource), "FishnetDirection_FromUpperLeft")]
        FromUpperLeft = 0,
        [LocalizedDescriptionAttribute(typeof(Resource), "FishnetDirection_FromBottomLeft")]
        FromBottomLeft = 1,
        [LocalizedDescriptionAttribute(typeof(Resource), "FishnetDirection_FromUpperRight")]
        FromUpperRight = 2,
        [LocalizedDescriptionAttribute(typeof(Resource), "FishnetDirection_FromBottomRight")]
        FromBottomRight = 3,
    }
}
