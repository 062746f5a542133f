// Members of the resource class that its callers read and no designer file of the part holds; the resources are absent,
// so each returns what the part's resource manager gives for its name.
namespace SoldeVik.TelroDor.Properties
{
    internal sealed partial class Resources
    {
        internal static string ParameterValidationFailed => ResourceLookup.GetString(nameof(ParameterValidationFailed), resourceCulture);
        internal static string ConfigMsgNotificationPeriod => ResourceLookup.GetString(nameof(ConfigMsgNotificationPeriod), resourceCulture);
        internal static string X3PT_EX_Messages_X3PlatformToolsCreateInstance => ResourceLookup.GetString(nameof(X3PT_EX_Messages_X3PlatformToolsCreateInstance), resourceCulture);
        internal static string X3PT_EX_Messages_UndefinedTypeFullName => ResourceLookup.GetString(nameof(X3PT_EX_Messages_UndefinedTypeFullName), resourceCulture);
        internal static string X3PT_EX_Messages_UndefinedRqAssembly => ResourceLookup.GetString(nameof(X3PT_EX_Messages_UndefinedRqAssembly), resourceCulture);
        internal static string X3PT_EX_Messages_UndefinedRqType => ResourceLookup.GetString(nameof(X3PT_EX_Messages_UndefinedRqType), resourceCulture);
        internal static string DelayMsOore => ResourceLookup.GetString(nameof(DelayMsOore), resourceCulture);
        internal static string TakeOore => ResourceLookup.GetString(nameof(TakeOore), resourceCulture);
        internal static string NoTaskAssigned => ResourceLookup.GetString(nameof(NoTaskAssigned), resourceCulture);
        internal static string X3PT_EX_Messages_UndefinedRqMethod => ResourceLookup.GetString(nameof(X3PT_EX_Messages_UndefinedRqMethod), resourceCulture);
        internal static string HelpCommandName => ResourceLookup.GetString(nameof(HelpCommandName), resourceCulture);
        internal static string SupportCommandName => ResourceLookup.GetString(nameof(SupportCommandName), resourceCulture);
        internal static string WebsiteCommandName => ResourceLookup.GetString(nameof(WebsiteCommandName), resourceCulture);
    }
}
