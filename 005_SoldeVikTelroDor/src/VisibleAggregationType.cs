namespace SoldeVik.TelroDor
{
    using System;

    /// <summary>Defines the aggregation type supported when a field is not visible.</summary>
    [Flags]
    [Serializable]
        public enum VisibleAggregationType
    {
            /// <summary>No visible aggregation.</summary>
            None = 0,
            /// <summary>Using the first visible value as aggregated value.</summary>
            First = 1,
            /// <summary>Using the last visible value as aggregated value.</summary>
            Last = 2,
            /// <summary>Count the visible values and use as aggregated value.</summary>
            Count = 4,
            /// <summary>Sum the visible value and use as aggregated value.</summary>
            Sum = 8,
            /// <summary>Average the visible value and use as aggregated value.</summary>
            Avg = 16, // 0x00000010
            /// <summary>Min visible value and us as aggregated value.</summary>
            Min = 32, // 0x00000020
            /// <summary>Max visible value and use as aggregated value.</summary>
            Max = 64, // 0x00000040
            /// <summary>Get the variance from the visible values.</summary>
            Var = 128, // 0x00000080
            /// <summary>Get the Standard deviation from the visible values.</summary>
            StDev = 256, // 0x00000100
}
}
