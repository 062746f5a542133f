namespace SoldeVik.TelroDor
{
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;
    using System;

    /// <summary>Describes a statistics parameter.</summary>
    [Serializable]
    public enum StatisticsParameter { 
  /// <summary>Count of values.</summary>
  [LocalizedDisplayName(typeof(EnumRes), "StatisticsParameter_COUNT")] COUNT = 1,
  /// <summary>Maximum value.</summary>
  [LocalizedDisplayName(typeof(EnumRes), "StatisticsParameter_MAX")] MAX,
  /// <summary>Minimum value.</summary>
  [LocalizedDisplayName(typeof(EnumRes), "StatisticsParameter_MIN")] MIN,
  /// <summary>Mean value.</summary>
  [LocalizedDisplayName(typeof(EnumRes), "StatisticsParameter_MEAN")] MEAN,
  /// <summary>Max-min value.</summary>
  [LocalizedDisplayName(typeof(EnumRes), "StatisticsParameter_RANGE")] RANGE,
  /// <summary>Standard deviation value.</summary>
  [LocalizedDisplayName(typeof(EnumRes), "StatisticsParameter_STDEV")] STDEV,
  /// <summary>Sum of values.</summary>
  [LocalizedDisplayName(typeof(EnumRes), "StatisticsParameter_SUM")] SUM,
}
}
