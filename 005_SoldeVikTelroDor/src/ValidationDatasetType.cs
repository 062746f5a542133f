namespace SoldeVik.TelroDor
{
    using System;

    /// <summary>The dataset type to be used in the validation process.</summary>
    [Serializable]
    public enum ValidationDatasetType { 
        /// <summary>A table dataset.</summary>
        Table, 
        /// <summary>A feature class dataset.</summary>
        FeatureClass
    }
}
