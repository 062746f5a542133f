using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The slot of an engine interface method in the native method table.
/// </summary>
[AttributeUsage(AttributeTargets.Method)]
internal sealed class RangeAttribute : Attribute
{
    public RangeAttribute(int slot) => Slot = slot;

    public int Slot { get; }
}
