using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Marks a type whose name is kept as written.
/// </summary>
[AttributeUsage(AttributeTargets.All)]
internal sealed class NotInternalizedAttribute : Attribute
{
}
