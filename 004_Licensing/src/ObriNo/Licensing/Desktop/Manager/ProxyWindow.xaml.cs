/*
 * Code-behind for the proxy window; the constructor loads its XAML layout, an empty grid.
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using ObriNo.Licensing.Desktop.Manager.Toolkit;
    using System.Windows;

    public partial class ProxyWindow : Window
    {
        public ProxyWindow()
        {
            this.InitializeComponent();
            ProxySettingUsage usage = LicenseManipulator.GetProxyUsage();
            this.DefaultSettingsRadioButton.IsChecked = usage == ProxySettingUsage.DefaultSettings;
            this.WithoutProxyRadioButton.IsChecked = usage == ProxySettingUsage.WithoutProxy;
            this.WithProxyRadioButton.IsChecked = usage == ProxySettingUsage.WithProxy;
            this.HostTextBox.Text = LicenseManipulator.GetSetting(global::Licensing.ConfigKey.ProxyHost);
            this.PortTextBox.Text = LicenseManipulator.GetSetting(global::Licensing.ConfigKey.ProxyPort);
            this.UserTextBox.Text = LicenseManipulator.GetSetting(global::Licensing.ConfigKey.ProxyUser);
            this.PasswordBox.Password = LicenseManipulator.GetSetting(global::Licensing.ConfigKey.ProxyPassword);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            ProxySettingUsage usage = this.WithProxyRadioButton.IsChecked == true ? ProxySettingUsage.WithProxy
                : this.WithoutProxyRadioButton.IsChecked == true ? ProxySettingUsage.WithoutProxy : ProxySettingUsage.DefaultSettings;
            LicenseManipulator.SetProxy(usage, this.HostTextBox.Text, this.PortTextBox.Text, this.UserTextBox.Text, this.PasswordBox.Password);
            this.Close();
        }
    }
}
