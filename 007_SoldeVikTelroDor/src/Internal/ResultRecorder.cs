using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ResultRecorder
{
    public static void eqq(string label, string path, DateTime time) => SessionRegistry.StoreSessionTime(label, path, time);
}
