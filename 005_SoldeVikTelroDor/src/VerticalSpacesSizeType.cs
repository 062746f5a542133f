namespace SoldeVik.TelroDor
{
    using System;

    /// <summary>Describes the vertical space size type.</summary>
    [Serializable]
    public enum VerticalSpacesSizeType
    {
        /// <summary>Compact vertical space between rows.</summary>
        Compact,
        /// <summary>Standard vertical space between rows.</summary>
        Standard
    }
}
