namespace SoldeVik.TelroDor
{
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;
    using System;

    /// <summary>Defines the source of a tolerance value or a tolerance strategy.</summary>
    [Serializable]
    public enum ToleranceSource
    {
            /// <summary>
            /// The tolerance value is defined as constant.
            /// </summary>
        [LocalizedDescription(typeof(EnumRes), "ToleranceSource_CONSTANT")]
     [LocalizedDisplayName(typeof(EnumRes), "ToleranceSource_CONSTANT")] 
  CONSTANT,
            /// <summary>
            /// The tolerance value is from the field.
            /// </summary>
     [LocalizedDescription(typeof(EnumRes), "ToleranceSource_FIELD")]
     [LocalizedDisplayName(typeof(EnumRes), "ToleranceSource_FIELD")]
     FIELD,
    }
}
