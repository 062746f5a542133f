using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Builds the exception for a member that has no implementation.
/// </summary>
internal static class InstanceHolder2667
{
    public static NotImplementedException CreateException() => new NotImplementedException();
}
