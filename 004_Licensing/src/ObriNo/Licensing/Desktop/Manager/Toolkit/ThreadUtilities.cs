/*
 * Static helper class using WPF types; it cannot be instantiated.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System.Windows;

    public static class ThreadUtilities
    {
    }
}
