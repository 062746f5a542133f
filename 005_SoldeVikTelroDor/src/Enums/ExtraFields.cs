/*
 * Values start at 1, so 0 matches no member.
 */
namespace SoldeVik.TelroDor.Enums
{
    using System;

    [Serializable]
    public enum ExtraFields
    {
        SOURCE_FIELD = 1,
        EXPRESSION = 2
    }
}
