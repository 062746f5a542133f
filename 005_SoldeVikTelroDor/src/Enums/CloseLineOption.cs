/*
 * Says whether a line is closed; DONT_CLOSE_LINE is 0 and is the default.
 */
namespace SoldeVik.TelroDor.Enums
{
    using System;

    [Serializable]
    public enum CloseLineOption
    {
        DONT_CLOSE_LINE = 0,
        CLOSE_LINE = 1
    }
}
