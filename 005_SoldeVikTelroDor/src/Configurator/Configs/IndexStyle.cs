/*
 * Lists three ways to label items in a sequence, each linked to a Resource key. Values start at 1,
 * so default(IndexStyle) is not a member.
 */
namespace SoldeVik.TelroDor.Configurator.Configs
{
    using System;
    using SoldeVik.TelroDor.Tools.Resources;

    [Serializable]
    public enum IndexStyle
    {
        [SoldeVik.TelroDor.Internal.LocalizedDescriptionAttribute(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "IndexStyle_NumberStartingWithZero")]
        NumberStartingWithZero = 1,
        [SoldeVik.TelroDor.Internal.LocalizedDescriptionAttribute(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "IndexStyle_CapitalLetter")]
        CapitalLetter = 2,
        /// <summary>
        /// The two numeric styles are not adjacent in value (1 and 3), so code must not treat a
        /// value range as "numeric styles".
        /// </summary>
        [SoldeVik.TelroDor.Internal.LocalizedDescriptionAttribute(typeof(SoldeVik.TelroDor.Tools.Resources.Resource), "IndexStyle_NumberStartingWithOne")]
        NumberStartingWithOne = 3
    }
}
