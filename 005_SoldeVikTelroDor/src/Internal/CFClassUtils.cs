using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Logs a failure on a row of a feature class.
/// </summary>
internal static class CFClassUtils
{
    public static void LogValidRowWithOID(Exception exception, long? objectId) => Log.Error(exception, "Object id {0}", objectId);
}
