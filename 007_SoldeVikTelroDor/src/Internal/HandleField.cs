using System;

namespace SoldeVik.TelroDor.Internal;

internal static class HandleField
{
    public static object Get(NativeHandle handle, int id) => handle.GetValue(id);
}
