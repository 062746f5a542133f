namespace SoldeVik.TelroDor
{
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;
    using System;

    /// <summary>Defines the Split Polygons method to use.</summary>
    [Serializable]
    public enum SplitPolygonsMethod
    {
            /// <summary>
            /// Splits the polygon with the target feature.
            /// </summary>
            [LocalizedDescription(typeof(EnumRes), "SplitPolygonsMethod_BY_FEATURE_LAYER")]
            [LocalizedDisplayName(typeof(EnumRes), "SplitPolygonsMethod_BY_FEATURE_LAYER")] 
            BY_FEATURE_LAYER = 0b1,
    }
}
