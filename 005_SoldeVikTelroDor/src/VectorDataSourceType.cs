namespace SoldeVik.TelroDor
{
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;

  /// <summary>Defines the input types for vectors.</summary>
  [Serializable]
    public enum VectorDataSourceType
    {
        /// <summary>The vector data comes from a layer.</summary>
        [LocalizedDescription(typeof(EnumRes), "VectorDataSourceType_LAYER")]
        [LocalizedDisplayName(typeof(EnumRes), "VectorDataSourceType_LAYER")]
        LAYER,
        /// <summary>The vector data comes from graphics layer.</summary>
        [LocalizedDescription(typeof(EnumRes), "VectorDataSourceType_GRAPHICS")]
        [LocalizedDisplayName(typeof(EnumRes), "VectorDataSourceType_GRAPHICS")]
        GRAPHICS,
    }
}
