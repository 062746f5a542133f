/*
 * Lists the field delimiters for delimited text, plus a CUSTOM choice, each linked to a Resource
 * key.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Configurator;
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Tools.Resources;

    [Serializable]
    public enum DelimiterType
    {
        /// <summary>
        /// The declared order differs from the numeric order. Enum.GetValues sorts by value, giving
        /// COMMA, TAB, SPACE, SEMICOLON, COLON, EQUAL_SIGN, CUSTOM.
        /// </summary>
        [LocalizedDescriptionAttribute(typeof(Resource), "Delimiter_Comma")]
        COMMA = 0,
        [LocalizedDescriptionAttribute(typeof(Resource), "Delimiter_Colon")]
        COLON = 4,
        [LocalizedDescriptionAttribute(typeof(Resource), "Delimiter_EqualsSign")]
        EQUAL_SIGN = 5,
        [LocalizedDescriptionAttribute(typeof(Resource), "Delimiter_Semicolon")]
        SEMICOLON = 3,
        [LocalizedDescriptionAttribute(typeof(Resource), "Delimiter_Space")]
        SPACE = 2,
        [LocalizedDescriptionAttribute(typeof(Resource), "Delimiter_Tab")]
        TAB = 1,
        /// <summary>
        /// CUSTOM is the highest value, 6.
        /// </summary>
        [LocalizedDescriptionAttribute(typeof(Resource), "Delimiter_Custom")]
        CUSTOM = 6
    }
}
