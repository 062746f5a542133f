namespace SoldeVik.TelroDor
{
    using System;
    using System.Xml.Serialization;

    /// <summary>Defines some message types that can be used to describe tool results.</summary>
    [Serializable]
    public enum ToolMessageType
    {
        /// <summary>Information message.</summary>
        [XmlEnum("0")]
        Informative,
        /// <summary>Warning message.</summary>
        [XmlEnum("1")]
        Warning,
        /// <summary>Error message.</summary>
        [XmlEnum("2")]
        Error
    }
}
