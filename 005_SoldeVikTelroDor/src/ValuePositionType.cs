namespace SoldeVik.TelroDor
{
    using System;

    /// <summary>Describes the position of the value.</summary>
    [Serializable]
    public enum ValuePositionType { 
        /// <summary>Default position.</summary>
        Default, 
        /// <summary>Less than the value.</summary>
        Less,
        /// <summary>Greater than the value.</summary>
        Greater 
    }
}
