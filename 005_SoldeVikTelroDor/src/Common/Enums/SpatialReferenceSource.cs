namespace SoldeVik.TelroDor.Common.Enums
{
    using System;

    /// <summary>Describes the source of the spatial reference used when reading features.</summary>
    [Serializable]
    public enum SpatialReferenceSource
    {
        /// <summary>Read features with the same spatial reference of the active map.</summary>
        ActiveMap,
        /// <summary>Read features with the same spatial reference of an input layer.</summary>
        Layer,
        /// <summary>Read features with a custom spatial reference.</summary>
        Custom
    }
}
