using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor;

/// <summary>
/// Provides a unit conversion factor an enum field.
/// </summary>
/// <example>
/// The following example demonstrates how to create a unit enum using the
/// <see cref="ConversionFactorAttribute" />.
/// <code>
/// public enum MonetaryUnit
/// {
///     [ConversionFactor(0.01)] Cent,
///     [ConversionFactor(1.0)] Dollar
/// }
/// </code>
/// </example>
[AttributeUsage(AttributeTargets.Field)]
[Serializable]
public sealed class ConversionFactorAttribute(double factor) : Attribute
{
    /// <summary>
    /// Gets the unit conversion factor in decimals.
    /// </summary>
    public double Factor { get; private set; } = factor;
}
