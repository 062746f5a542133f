/*
 * Severity of a view model message, ordered from Error at 0 to Info at 2. Each level has a
 * localized display name for the UI.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public enum ViewModelMessageSeverity
    {
        [LocalizedDisplayName(typeof(Resources), "ViewModelMessageSeverity_Error_DisplayName")]
        Error,

        [LocalizedDisplayName(typeof(Resources), "ViewModelMessageSeverity_Warning_DisplayName")]
        Warning,

        [LocalizedDisplayName(typeof(Resources), "ViewModelMessageSeverity_Info_DisplayName")]
        Info
    }
}
