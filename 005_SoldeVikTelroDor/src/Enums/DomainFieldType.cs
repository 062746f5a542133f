/*
 * Lists the field data types a domain can have. Each type has a display name that is given as
 * literal text.
 */
namespace SoldeVik.TelroDor.Enums
{
    using System;

    [Serializable]
    public enum DomainFieldType
    {
        /// <summary>
        /// Here the attribute takes a plain string rather than a resource type and key as in the
        /// other enums.
        /// </summary>
        [SoldeVik.TelroDor.Internal.LocalizedDisplayNameAttribute("Short integer")]
        SmallInteger = 0,
        [SoldeVik.TelroDor.Internal.LocalizedDisplayNameAttribute("Long integer")]
        Integer = 1,
        /// <summary>
        /// The member names and their display texts differ: Single shows as "Float" and String as
        /// "Text".
        /// </summary>
        [SoldeVik.TelroDor.Internal.LocalizedDisplayNameAttribute("Float")]
        Single = 2,
        [SoldeVik.TelroDor.Internal.LocalizedDisplayNameAttribute("Double")]
        Double = 3,
        [SoldeVik.TelroDor.Internal.LocalizedDisplayNameAttribute("Text")]
        String = 4,
        [SoldeVik.TelroDor.Internal.LocalizedDisplayNameAttribute("Date")]
        Date = 5,
        [SoldeVik.TelroDor.Internal.LocalizedDisplayNameAttribute("Big integer")]
        BigInteger = 6,
        /// <summary>
        /// DateOnly and TimeOnly follow BigInteger as 7 and 8, so the date-related values are not
        /// contiguous with Date (5).
        /// </summary>
        [SoldeVik.TelroDor.Internal.LocalizedDisplayNameAttribute("Date Only")]
        DateOnly = 7,
        [SoldeVik.TelroDor.Internal.LocalizedDisplayNameAttribute("Time Only")]
        TimeOnly = 8,
    }
}
