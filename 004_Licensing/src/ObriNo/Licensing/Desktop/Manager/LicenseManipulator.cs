/*
 * Declares a static class for licence operations, so it cannot be instantiated and any members it
 * has are shared.
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using ObriNo.Licensing.Core;
    using ObriNo.Licensing.Desktop.Manager.Toolkit;
    using ObriNo.Licensing.Utilities;
    using ObriNo.Licensing.Utilities.Desktop;
    using System.Windows;

    public static class LicenseManipulator
    {
    }
}
