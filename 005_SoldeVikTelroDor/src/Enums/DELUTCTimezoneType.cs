/*
 * Lists 38 UTC offsets, from -12:00 to +14:00, numbered 0 to 37 in order of increasing offset.
 * Each member is linked to a Resource key that is spelled the same as the member. The number of a
 * member is its position in the list, not its offset, so it can't be used in arithmetic on time.
 * The offset itself is given only by each member's name and trailing comment.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Configurator;
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Tools.Resources;

    [Serializable]
    public enum DELUTCTimezoneType
    {
        /// <summary>
        /// default(DELUTCTimezoneType) is this member, because its value is 0; the zero offset is
        /// UTC_PLUS_00, which is 14.
        /// </summary>
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_12")]
        UTC_MINUS_12 = 0,   // -12:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_11")]
        UTC_MINUS_11 = 1,   // -11:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_10")]
        UTC_MINUS_10 = 2,   // -10:00
        /// <summary>
        /// A four-digit suffix is hours then minutes, so 0930 means 9 h 30 min; as the comment
        /// says, this member is 9*60+30 = 570 minutes behind UTC.
        /// </summary>
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_0930")]
        UTC_MINUS_0930 = 3, // -09:30
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_09")]
        UTC_MINUS_09 = 4,   // -09:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_08")]
        UTC_MINUS_08 = 5,   // -08:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_07")]
        UTC_MINUS_07 = 6,   // -07:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_06")]
        UTC_MINUS_06 = 7,   // -06:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_05")]
        UTC_MINUS_05 = 8,   // -05:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_04")]
        UTC_MINUS_04 = 9,   // -04:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_0330")]
        UTC_MINUS_0330 = 10,// -03:30
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_03")]
        UTC_MINUS_03 = 11,  // -03:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_02")]
        UTC_MINUS_02 = 12,  // -02:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_MINUS_01")]
        UTC_MINUS_01 = 13,  // -01:00
        /// <summary>
        /// This is the only member whose trailing comment carries ±, although its name uses PLUS.
        /// </summary>
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_00")]
        UTC_PLUS_00 = 14,   // ±00:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_01")]
        UTC_PLUS_01 = 15,   // +01:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_02")]
        UTC_PLUS_02 = 16,   // +02:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_03")]
        UTC_PLUS_03 = 17,   // +03:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_0330")]
        UTC_PLUS_0330 = 18, // +03:30
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_04")]
        UTC_PLUS_04 = 19,   // +04:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_0430")]
        UTC_PLUS_0430 = 20, // +04:30
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_05")]
        UTC_PLUS_05 = 21,   // +05:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_0530")]
        UTC_PLUS_0530 = 22, // +05:30
        /// <summary>
        /// The suffix 0545 gives 5*60+45 = 345 minutes ahead of UTC, one of the quarter-hour
        /// offsets alongside 0845 and 1245.
        /// </summary>
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_0545")]
        UTC_PLUS_0545 = 23, // +05:45
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_06")]
        UTC_PLUS_06 = 24,   // +06:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_0630")]
        UTC_PLUS_0630 = 25, // +06:30
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_07")]
        UTC_PLUS_07 = 26,   // +07:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_08")]
        UTC_PLUS_08 = 27,   // +08:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_0845")]
        UTC_PLUS_0845 = 28, // +08:45
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_09")]
        UTC_PLUS_09 = 29,   // +09:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_0930")]
        UTC_PLUS_0930 = 30, // +09:30
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_10")]
        UTC_PLUS_10 = 31,   // +10:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_1030")]
        UTC_PLUS_1030 = 32, // +10:30
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_11")]
        UTC_PLUS_11 = 33,   // +11:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_12")]
        UTC_PLUS_12 = 34,   // +12:00
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_1245")]
        UTC_PLUS_1245 = 35, // +12:45
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_13")]
        UTC_PLUS_13 = 36,   // +13:00
        /// <summary>
        /// Offsets east reach +14:00, two hours past the -12:00 limit to the west, so the list is
        /// not symmetric around UTC_PLUS_00.
        /// </summary>
        [LocalizedDescriptionAttribute(typeof(Resource), "UTC_PLUS_14")]
        UTC_PLUS_14 = 37,   // +14:00
    }
}
