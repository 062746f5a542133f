/*
 * The native loader that LicenseRuntime holds: NativeLibrary (dlopen) and NativeModule implement
 * it. No member of it is called.
 */
namespace Licensing
{
    internal interface ae
    {
    }
}
