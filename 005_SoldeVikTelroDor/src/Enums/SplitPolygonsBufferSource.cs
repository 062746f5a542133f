/*
 * NO_BUFFER is 0, so by default no buffer is used.
 */
namespace SoldeVik.TelroDor.Enums
{
    using System;

    [Serializable]
    public enum SplitPolygonsBufferSource
    {
        NO_BUFFER = 0,
        FIELD = 1,
        CONSTANT = 2
    }
}
