namespace SoldeVik.TelroDor
{
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;
    using System;

  /// <summary>Defines the use of geometry ids.</summary>
  [Serializable]
  public enum UseGeometryOrderType
  {
        /// <summary>Use the geometry ids as orders for any created features.</summary>
        [LocalizedDescription(typeof(EnumRes), "UseGeometryOrderType_USE_ORDER_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "UseGeometryOrderType_USE_ORDER")]
    USE_ORDER,
        /// <summary>Dont use the geometry ids as orders for any created features.</summary>
        [LocalizedDescription(typeof(EnumRes), "UseGeometryOrderType_DONT_USE_ORDER_Description")]
        [LocalizedDisplayName(typeof(EnumRes), "UseGeometryOrderType_DONT_USE_ORDER")]
        DONT_USE_ORDER,
    }
}
