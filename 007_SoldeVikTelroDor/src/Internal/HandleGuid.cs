using System;

namespace SoldeVik.TelroDor.Internal;

internal static class HandleGuid
{
    public static Guid Get(NativeHandle handle) => handle.GetId();
}
