using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The message of an error.
/// </summary>
internal static class StaticInstanceHolder034
{
    public static string GetErrorMessage(Exception exception) => exception.Message;
}
