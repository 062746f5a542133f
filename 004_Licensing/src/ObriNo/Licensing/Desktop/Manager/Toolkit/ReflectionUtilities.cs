/*
 * Declares a static helper class, which can be neither instantiated nor derived from.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    public static class ReflectionUtilities
    {
    }
}
