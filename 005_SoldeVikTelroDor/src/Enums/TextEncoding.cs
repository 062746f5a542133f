/*
 * Lists the three text encodings on offer, each linked to a Resource key. WindowsAnsi, 0, is the
 * default.
 */
namespace SoldeVik.TelroDor.Enums
{
    using Configurator;
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Tools.Resources;

    [Serializable]
    public enum TextEncoding
    {
        /// <summary>
        /// UTF8 and UTF16 follow as 1 and 2.
        /// </summary>
        [LocalizedDescriptionAttribute(typeof(Resource), "TextEncoding_WindowsAnsi")]
        WindowsAnsi = 0,
        [LocalizedDescriptionAttribute(typeof(Resource), "TextEncoding_UTF8")]
        UTF8 = 1,
        [LocalizedDescriptionAttribute(typeof(Resource), "TextEncoding_UTF16")]
        UTF16 = 2
    }
}
