namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The native licensing engine's entry points, once it is loaded.
/// </summary>
internal interface CallResult
{
    bd OpenSession();

    ActivationContext OpenStore();

    void ReleaseHandle(System.IntPtr handle);

    System.IntPtr Allocate(int size);

    void Free(System.IntPtr pointer);

    CursorState GetLastState();
}
