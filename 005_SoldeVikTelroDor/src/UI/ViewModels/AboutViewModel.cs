/*
 * Backs the About dialog: it shows the add-in version, the licensee name, the license status and
 * the maintenance or subscription state, and it exposes commands for feedback, release notes,
 * system information and license install or uninstall. The view model does no dialogs or license
 * changes itself; each command raises one of the Request events, and the view that subscribes does
 * the work. The install and uninstall events pass PopulateLicenseInfo as a callback so the
 * displayed license state can be refreshed once the view finishes. PopulateLicenseInfo runs in the
 * constructor, so the license properties are filled before the view binds to them.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.Mvvm.Commands;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.View;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public partial class AboutViewModel : BaseViewModel
    {
        public const int HelpID = 10024;

        private const string StatisticsName = "AboutItem";

        #region Fields

        private bool _canUninstallLicense;
        private string _licenseInfo;
        private string _userAndCompanyName;
        private string _xtoolsVersion;
        private string _maintenanceInfo;
        private ICommand _showWhatsNewCommand;
        private ICommand _buyCommand;
        private ICommand _feedbackCommand;
        private ICommand _getInformatioinCommand;
        private ICommand _registerCommand;
        private ICommand _techSupportCommand;
        private ICommand _unregisterCommand;
        private ICommand _goToTrialPageCommand;

        #endregion Fields

        #region Events

        public event InstallLicense RequestInstallLicense;

        public event OpenInfoDialog RequestOpenInfoDialog;

        public event ShowMessageBox RequestShowMessage;

        public event InstallLicense RequestUninstallLicense;

        public event ShowYesNoMessageDialog RequestYesNoMessage;

        #endregion Events

        #region Constructor

        public AboutViewModel()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version;

            XToolsVersion = $"{version.Major}.{version.Minor}.{version.Revision}";

            PopulateLicenseInfo();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Like the other public properties, raises a change notification only when the value
        /// actually differs, so assigning the same string again causes no UI update.
        /// </summary>
        public string XToolsVersion
        {
            get { return _xtoolsVersion; }
            set
            {
                if (_xtoolsVersion != value)
                {
                    _xtoolsVersion = value;
                    OnPropertyChanged(() => XToolsVersion);
                }
            }
        }

        public string LicenseInfo
        {
            get { return _licenseInfo; }
            set
            {
                if (_licenseInfo != value)
                {
                    _licenseInfo = value;
                    OnPropertyChanged(() => LicenseInfo);
                }
            }
        }

        public bool CanUninstallLicense
        {
            get { return _canUninstallLicense; }
            set
            {
                if (_canUninstallLicense != value)
                {
                    _canUninstallLicense = value;
                    OnPropertyChanged(() => CanUninstallLicense);
                }
            }
        }

        public string UserAndCompanyName
        {
            get { return _userAndCompanyName; }
            set
            {
                if (_userAndCompanyName != value)
                {
                    _userAndCompanyName = value;
                    OnPropertyChanged(() => UserAndCompanyName);
                }
            }
        }

        /// <summary>
        /// The private setter raises no notification; PopulateLicenseInfo raises it explicitly
        /// after every assignment.
        /// </summary>
        public string MaintenanceInfo
        {
            get { return _maintenanceInfo; }
            private set
            {
                _maintenanceInfo = value;
            }
        }

        #endregion Properties

        #region Commands

        public ICommand GetInformationCommand
        {
            get
            {
                // The command is created on first access and then cached in the field, so bindings
                // that read the property more than once share one instance.
                return _getInformatioinCommand ?? (_getInformatioinCommand = RelayCommand.Create(async () =>
                {
                    // Log stats - viewing system info
                    StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.SystemInfo);

                    // System information is gathered asynchronously before the dialog event is
                    // raised, so the dialog opens only after every section is collected.
                    var information = await GetMoreInformation();
                    OnRequestOpenInfoDialog(information);
                }, () => true, false));
            }
        }

        public ICommand FeedbackCommand
        {
            get
            {
                return _feedbackCommand ?? (_feedbackCommand = RelayCommand.Create<object>(parameter =>
                {
                    // UseShellExecute is set so that the configured URL is opened by the shell's
                    // default handler rather than being started as an executable.
                    Process.Start(new ProcessStartInfo(TelroDor.Properties.Settings.Default.TelroDor_FeedbackUrl) { UseShellExecute = true });
                }));
            }
        }

        public ICommand ShowWhatsNewCommand
        {
            get
            {
                return _showWhatsNewCommand ?? (_showWhatsNewCommand = RelayCommand.Create<object>(parameter =>
                {
                    NotesPane.UpdateNotesOnDock();
                }));
            }
        }

        public ICommand GoToMyXToolsCommand
        {
            get
            {
                // Cached in the _techSupportCommand field despite the property's name.
                return _techSupportCommand ?? (_techSupportCommand = RelayCommand.Create<object>(parameter =>
                {
                    StatisticsManager.IncreaseValue(StatisticsName, StatisticsPropertyType.MyXTools);
                    // The target to open comes from the command parameter, so the view must bind a
                    // string there; the usage counter is increased before the target is opened.
                    Process.Start(new ProcessStartInfo((string)parameter) { UseShellExecute = true });
                }));
            }
        }

        public ICommand RegisterCommand
        {
            get
            {
                return _registerCommand ?? (_registerCommand = RelayCommand.Create<object>(OnRegister));
            }
        }

        public ICommand UnregisterCommand
        {
            get
            {
                // The command's enabled state comes from CanUnregister, which mirrors
                // CanUninstallLicense as last set by PopulateLicenseInfo.
                return _unregisterCommand ?? (_unregisterCommand = RelayCommand.Create<object>(OnUninstallLicense, CanUnregister));
            }
        }

        #endregion Commands

        #region CommandCallbacks

        private void OnRegister(object parameter)
        {
            OnRequestInstallLicense(PopulateLicenseInfo);
        }

        private void OnUninstallLicense(object parameter)
        {
            // Uninstalling happens only through the Yes branch of the confirmation; the No action
            // is an empty lambda and no parameter is passed on.
            OnRequestYesNoMessage(Properties.Resources.ConfirmUninstallLicense, Properties.Resources.StrConfirm, PerformUninstallLicense, p => { }, null);
        }

        private void PerformUninstallLicense(object parameter)
        {
            OnRequestUninstallLicense(PopulateLicenseInfo);
        }

        private bool CanUnregister(object x)
        {
            return CanUninstallLicense;
        }

        #endregion CommandCallbacks

        #region Methods

        #region RequestEvents

        /// <summary>
        /// Each OnRequest method copies the event to a local before the null check, so a handler
        /// removed between the check and the call cannot cause a null invocation. With no
        /// subscriber, the request is silently dropped.
        /// </summary>
        private void OnRequestShowMessage(string messageText, string caption)
        {
            var handler = RequestShowMessage;
            if (handler != null)
            {
                // The last two arguments of the message box delegate are always passed as null
                // here.
                handler(messageText, caption, null, null);
            }
        }

        private void OnRequestYesNoMessage(string message, string caption, System.Action<object> yesAction, System.Action<object> noAction, object parameter)
        {
            var handler = RequestYesNoMessage;
            if (handler != null)
            {
                handler(message, caption, yesAction, noAction, parameter);
            }
        }

        private void OnRequestOpenInfoDialog(System.Collections.Generic.IDictionary<string, System.Collections.Generic.IDictionary<string, string>> dict)
        {
            var handler = RequestOpenInfoDialog;
            if (handler != null)
            {
                handler(dict);
            }
        }

        private void OnRequestInstallLicense(System.Action action)
        {
            var handler = RequestInstallLicense;
            if (handler != null)
            {
                // The subscriber receives PopulateLicenseInfo as its completion callback, so
                // invoking it after installing refreshes the name, status and maintenance text.
                handler(PopulateLicenseInfo);
            }
        }

        private void OnRequestUninstallLicense(System.Action action)
        {
            var handler = RequestUninstallLicense;
            if (handler != null)
            {
                handler(PopulateLicenseInfo);
            }
        }

        #endregion RequestEvents

        /// <summary>
        /// Reads every value from LicenseManager.Instance and recomputes all displayed license
        /// properties, so it can be called again at any time to refresh them.
        /// </summary>
        private void PopulateLicenseInfo()
        {
            string userName, companyName;
            DateTime expirationDate;

            CanUninstallLicense = LicenseManager.Instance.IsLicenseInstalled;

            userName = LicenseManager.Instance.UserName;
            companyName = LicenseManager.Instance.CompanyName;

            // Both names present give "Ann, Acme"; if only one is present, concatenating with a
            // null or empty partner yields just that name; if neither is present, the result is
            // empty.
            if (!String.IsNullOrEmpty(userName) && !String.IsNullOrEmpty(companyName))
            {
                UserAndCompanyName = userName + ", " + companyName;
            }
            else if (!String.IsNullOrEmpty(userName) || !String.IsNullOrEmpty(companyName))
            {
                UserAndCompanyName = userName + companyName;
            }
            else
            {
                UserAndCompanyName = String.Empty;
            }

            int daysLeft = LicenseManager.Instance.DaysLeft;
            // Negative day counts are clamped to zero, so an expired license shows the zero-days
            // text rather than a negative count.
            if (daysLeft < 0)
            {
                daysLeft = 0;
            }

            string licenseStatus = LicenseManager.Instance.LicenseType;
            if (licenseStatus == null)
            {
                licenseStatus = string.Empty;
            }

            // The days-left text is appended only below 1000 days. For example, type "Trial" with
            // 12 days gives "Trial - " followed by GetDaysLeftText(12); an empty type gives the
            // days text with no separator.
            if (LicenseManager.Instance.ExpirationDate != null && daysLeft >= 0 && daysLeft < 1000)
            {
                if (!String.IsNullOrEmpty(licenseStatus))
                {
                    licenseStatus += " - ";
                }
                licenseStatus += GetDaysLeftText(daysLeft);
            }

            DateTime? maintenanceExpiration = null;
            // Maintenance text appears only for a non-trial license that has an expiration date
            // and reports maintenance; in every other case MaintenanceInfo is cleared.
            if (LicenseManager.Instance.ExpirationDate != null && !LicenseManager.Instance.IsTrial && LicenseManager.Instance.HasMaintenance)
            {
                maintenanceExpiration = LicenseManager.Instance.MaintenanceExpirationDate;
            }

            if (maintenanceExpiration.HasValue)
            {
                int maintenanceDaysLeft = LicenseManager.Instance.MaintenanceDaysLeft;

                expirationDate = LicenseManager.Instance.MaintenanceExpirationDate.GetValueOrDefault();

                // Subscriptions and perpetual licenses with maintenance use different resource
                // strings. A remaining day count of zero or less selects the "expired" wording,
                // and the date is formatted with the current culture's short date pattern.
                if (LicenseManager.Instance.IsSubscription)
                {
                    MaintenanceInfo = String.Format(maintenanceDaysLeft <= 0 ? Properties.Resources.SubscriptionExpired : Properties.Resources.SubscriptionExpires,
                                                    expirationDate.ToShortDateString());
                }
                else
                {
                    MaintenanceInfo = String.Format(maintenanceDaysLeft <= 0 ? Properties.Resources.MaintenanceExpired : Properties.Resources.MaintenanceExpires,
                                                    expirationDate.ToShortDateString());
                }
            }
            else
            {
                MaintenanceInfo = String.Empty;
            }

            // Needed because the MaintenanceInfo setter does not notify; without this line the
            // view would keep showing stale maintenance text after a refresh.
            OnPropertyChanged(() => MaintenanceInfo);

            LicenseInfo = licenseStatus;
        }

        /// <summary>
        /// Gets the more information dictionary used to display the secondary information window.
        /// </summary>
        /// <returns>A dictionary of more information.</returns>
        public static async Task<System.Collections.Generic.IDictionary<string, System.Collections.Generic.IDictionary<string, string>>> GetMoreInformation()
        {
            // Keys are the localized section titles, and Dictionary.Add throws on a duplicate key,
            // so the three resource strings must differ. Each value maps item names to their
            // displayed text for one section.
            var dict = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IDictionary<string, string>>();

            var systemInfo = await GetSystemInfo();
            dict.Add(Properties.Resources.StrSystem, systemInfo);

            dict.Add(Properties.Resources.ClientData, GetClientInfo());
            dict.Add(Properties.Resources.WindowsData, GetWindowsInfo());

            return dict;
        }

        #endregion Methods
    }
}
