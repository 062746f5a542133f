namespace SoldeVik.TelroDor.UI.Properties
{
    // The About window's texts, looked up by their names in the part's UI resources.
    public partial class Resources
    {
        public static string ConfirmUninstallLicense => ResourceManager.GetString(nameof(ConfirmUninstallLicense), Culture);

        public static string StrConfirm => ResourceManager.GetString(nameof(StrConfirm), Culture);

        public static string SubscriptionExpired => ResourceManager.GetString(nameof(SubscriptionExpired), Culture);

        public static string SubscriptionExpires => ResourceManager.GetString(nameof(SubscriptionExpires), Culture);

        public static string MaintenanceExpired => ResourceManager.GetString(nameof(MaintenanceExpired), Culture);

        public static string MaintenanceExpires => ResourceManager.GetString(nameof(MaintenanceExpires), Culture);

        public static string StrSystem => ResourceManager.GetString(nameof(StrSystem), Culture);

        public static string ClientData => ResourceManager.GetString(nameof(ClientData), Culture);

        public static string WindowsData => ResourceManager.GetString(nameof(WindowsData), Culture);
    }
}
