namespace SoldeVik.TelroDor.UI.Properties
{
    // The help provider's messages, looked up by their names in the part's UI resources.
    public partial class Resources
    {
        public static string LaunchChmFileFailedMsg => ResourceManager.GetString(nameof(LaunchChmFileFailedMsg), Culture);

        public static string ChmFileCannotBeLocated => ResourceManager.GetString(nameof(ChmFileCannotBeLocated), Culture);

        public static string ErrorLabel => ResourceManager.GetString(nameof(ErrorLabel), Culture);

        public static string MissingHelpTopic => ResourceManager.GetString(nameof(MissingHelpTopic), Culture);
    }
}
