using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The attribute groups of a GPX feature.
/// </summary>
[Flags]
internal enum FeatureFlags
{
    Basic = 1,
    Extended = 2
}
