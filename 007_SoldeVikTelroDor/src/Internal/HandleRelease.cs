using System;

namespace SoldeVik.TelroDor.Internal;

internal static class HandleRelease
{
    public static void Release(IntPtr handle) => SessionFactory.ecs().ReleaseHandle(handle);
}
