/*
 * The wizard frame of InstallLicenseWizard: it shows the page it holds.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System.Windows.Controls;

    public class SimpleWizard : ContentControl
    {
    }
}
