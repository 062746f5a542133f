/*
 * Maps each WriteMode to the ArcGIS selection combination with the same effect: Remove becomes
 * Subtract, Subset becomes And, which keeps only features in both sets, and Toggle becomes Xor.
 */
using ArcGIS.Desktop.Mapping;
using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SelectionMethodExtensions
{
    public static SelectionCombinationMethod ToSelectionCombinationMethod(this WriteMode value)
    {
        switch (value)
        {
            case WriteMode.New:
                return SelectionCombinationMethod.New;
            case WriteMode.Add:
                return SelectionCombinationMethod.Add;
            case WriteMode.Remove:
                return SelectionCombinationMethod.Subtract;
            case WriteMode.Subset:
                return SelectionCombinationMethod.And;
            case WriteMode.Toggle:
                return SelectionCombinationMethod.Xor;
            default:
                // Any other value, including an integer cast to WriteMode, throws.
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
}
