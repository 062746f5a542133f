/*
 * Backs an About screen that shows the product version, the registered user and company, the
 * license state and the maintenance status, and offers commands for feedback, release notes,
 * system information and license install or uninstall. The constructor formats the assembly
 * version and calls PopulateLicenseInfo, which reads the licenser and sets the bound properties.
 * Dialogs and license operations are not done here: they are raised as events, and the view must
 * subscribe to them. Install and uninstall hand their subscriber a callback that reruns
 * PopulateLicenseInfo, so the screen picks up the new license state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Input;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Service.About;

public class AboutViewModel : BaseViewModel
{
    public const int HelpID = 10024;

    public event View.InstallLicense RequestInstallLicense;

    public event View.OpenInfoDialog RequestOpenInfoDialog;

    public event Common.ShowMessageBox RequestShowMessage;

    public event View.InstallLicense RequestUninstallLicense;

    public event Common.ShowYesNoMessageDialog RequestYesNoMessage;

    /// <summary>
    /// Backing fields for the bound properties; each setter goes through SetProperty so the view is
    /// notified of changes.
    /// </summary>
    private string _xtoolsVersion;
    private string _licenseInfo;
    private bool _canUninstallLicense = false;
    private string _userAndCompanyName;

    /// <summary>
    /// Command fields are created on first access and then cached, so every binding gets the same
    /// command instance.
    /// </summary>
    private ICommand _getInformatioinCommand;
    private ICommand _feedbackCommand;
    private ICommand _showWhatsNewCommand;
    private ICommand _techSupportCommand;
    private ICommand _registerCommand;
    private ICommand _unregisterCommand;

    public AboutViewModel()
    {
        // Initialize XTools Version using the version of the Assembly
        var version = Assembly.GetExecutingAssembly().GetName().Version;
        XToolsVersion = string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);

        PopulateLicenseInfo();
    }

    #region Properties

    public string XToolsVersion
    {
        get => _xtoolsVersion;
        set => SetProperty(ref _xtoolsVersion, value);
    }

    public string LicenseInfo
    {
        get => _licenseInfo;
        set => SetProperty(ref _licenseInfo, value);
    }

    public bool CanUninstallLicense
    {
        get => _canUninstallLicense;
        set => SetProperty(ref _canUninstallLicense, value);
    }

    public string UserAndCompanyName
    {
        get => _userAndCompanyName;
        set => SetProperty(ref _userAndCompanyName, value);
    }

    public ICommand GetInformationCommand =>
      _getInformatioinCommand ?? (_getInformatioinCommand = new RelayCommand(() => // no parameter
      {
          // Log
          Statistics.LogPropertyView("About", Statistics.StatisticsPropertyType.SystemInfo);
          
          // Show dialog
          OnRequestOpenInfoDialog(GetMoreInformation());
      }, null));

    public ICommand FeedbackCommand => _feedbackCommand ?? (_feedbackCommand = new RelayCommand(parameter => // no parameter
    {
        System.Diagnostics.Process.Start(AppEnvironmentInfo.GetFeedbackAddress());
    }));

    public ICommand ShowWhatsNewCommand => _showWhatsNewCommand ?? (_showWhatsNewCommand = new RelayCommand(parameter => // no parameter
    {
        RootModel.OpenWhatsNew(true);
    }));

    public ICommand GoToMyXToolsCommand => _techSupportCommand ?? (_techSupportCommand = new RelayCommand(parameter => // no parameter
    {
        Statistics.LogPropertyView("Go to MyXTools", Statistics.StatisticsPropertyType.MyXTools);

        // The command parameter must be a string, because it is cast directly and passed to
        // Process.Start.
        System.Diagnostics.Process.Start((string)parameter);
    }));

    public ICommand RegisterCommand =>
      _registerCommand ?? (_registerCommand = new RelayCommand(parameter =>
      {
          OnRequestInstallLicense(PopulateLicenseInfo);
      }));

    public ICommand UnregisterCommand =>
      _unregisterCommand ?? (_unregisterCommand = new RelayCommand(parameter =>
      {
          // The uninstall runs only from the yes branch of the confirmation; the no branch does
          // nothing.
          OnRequestYesNoMessage(Constants.UI.UNREGISTER_CONFIRM, Constants.UI.UNREGISTER, p =>
          {
              OnRequestUninstallLicense(PopulateLicenseInfo);
          }, p =>
          {
              // do nothing
          });
      }, x => CanUninstallLicense));

    #endregion

    /// <summary>
    /// Each raiser uses a null-conditional invoke, so with no subscriber the request is silently
    /// dropped.
    /// </summary>
    private void OnRequestShowMessage(string messageText, string caption) => RequestShowMessage?.Invoke(messageText, caption, null, null);

    private void OnRequestYesNoMessage(string message, string caption, Action<object> yesAction, Action<object> noAction, object parameter = null) => RequestYesNoMessage?.Invoke(message, caption, yesAction, noAction, parameter);

    private void OnRequestOpenInfoDialog(IDictionary<string, IDictionary<string, string>> dict) => RequestOpenInfoDialog?.Invoke(dict);

    /// <summary>
    /// The subscriber receives a callback that reruns PopulateLicenseInfo once the install is done.
    /// </summary>
    private void OnRequestInstallLicense(Action action) => RequestInstallLicense?.Invoke(() => PopulateLicenseInfo());

    private void OnRequestUninstallLicense(Action action) => RequestUninstallLicense?.Invoke(() => PopulateLicenseInfo());

    private void PopulateLicenseInfo()
    {
        #region License

        // Recomputed on every call, so registering or unregistering updates whether the uninstall
        // command is enabled.
        CanUninstallLicense = XToolsLicenser.TryShallowLicenseCheck();

        // Name and Company
        var name = XToolsLicenser.GetRegisteredUsername();
        var company = XToolsLicenser.GetRegisteredCompany();
        if (!name.IsNullOrEmpty() && !company.IsNullOrEmpty())
        {
            // With both values present the display is "name (company)"; with only one, that one is
            // shown alone, because string concatenation treats a null operand as empty.
            UserAndCompanyName = name + $" ({company})";
        }
        else if (!name.IsNullOrEmpty() || !company.IsNullOrEmpty())
        {
            UserAndCompanyName = name + company;
        }
        else
        {
            UserAndCompanyName = string.Empty;
        }

        // Maintenance info
        var daysLeft = XToolsLicenser.GetRemainingDays();
        if (daysLeft < 0)
        {
            // Negative remaining days are clamped to 0, so the later daysLeft >= 0 test always
            // holds, and only the under-1000 limit filters.
            daysLeft = 0;
        }
        var maintenanceStateString = XToolsLicenser.GetLicenseStateString();
        if (maintenanceStateString == null)
        {
            maintenanceStateString = string.Empty;
        }
        if (XToolsLicenser.FileLicenseInformation() == null && daysLeft >= 0 && daysLeft < 1000)
        {
            if (!maintenanceStateString.IsNullOrEmpty())
            {
                // Joins the state text and the day count, for example a state text plus 3 days
                // gives that text, then " / ", then DAYS_LEFT_WARN formatted with 3.
                maintenanceStateString += " / ";
            }
            maintenanceStateString += FormatDaysLeft(daysLeft);
        }
        // Maintenance text is built only when there is no file license information, the stored
        // license text parses, and IsCanUnlicense is false; otherwise it is cleared.
        if (XToolsLicenser.FileLicenseInformation() == null && XToolsLicenser.ParseLicense(XToolsLicenser.GetLicenseText()) && !XToolsLicenser.IsCanUnlicense())
        {
            var parseLicenseInfo = XToolsLicenser.GetLicenseInfo();
            if (parseLicenseInfo.MaintenanceDaysLeft.HasValue)
            {
                // Zero or fewer remaining maintenance days selects the expired text; otherwise the
                // count is formatted into the limited text, and that result is combined with
                // MaintenanceEnd.
                var maintenanceDaysLeftString = XToolsLicenser.GetRemainingMaintenanceDays() <= 0
                  ? Constants.UI.MAINT_DAYS_EXPIRED
                  : string.Format(Constants.UI.MAINT_DAYS_LIMITED, XToolsLicenser.GetRemainingMaintenanceDays());
                MaintenanceInfo = string.Format(Constants.UI.MAINT_UPTO, parseLicenseInfo.MaintenanceEnd, maintenanceDaysLeftString);
            }
            else
            {
                MaintenanceInfo = Constants.UI.MAINT_PERM;
            }
        }
        else
        {
            MaintenanceInfo = string.Empty;
        }

        // MaintenanceInfo has a plain auto-property setter, so its change notice must be raised
        // explicitly here.
        OnPropertyChanged(() => MaintenanceInfo);
        LicenseInfo = maintenanceStateString;

        #endregion
    }

    /// <summary>
    /// Written only by PopulateLicenseInfo; its setter raises no notification, so any other writer
    /// must also call OnPropertyChanged.
    /// </summary>
    public string MaintenanceInfo { get; private set; }

    private static string FormatDaysLeft(int daysLeft)
    {
        string s;
        // A value of 1 gives DAILY_UPDATE, values 2 to 4 give the warning text, and any other
        // value, 0 included, gives the plain DAY_LEFT format.
        switch (daysLeft)
        {
            case 1:
                s = Constants.UI.DAILY_UPDATE;
                break;
            case > 1 and < 5:
                s = string.Format(Constants.UI.DAYS_LEFT_WARN, daysLeft); // when daysLeft is 2, 3, 4
                break;
            default:
                s = string.Format(Constants.UI.DAY_LEFT, daysLeft);
                break;
        }

        return s;
    }

    public static IDictionary<string, IDictionary<string, string>> GetMoreInformation()
    {
        // Builds three sections for the info dialog, keyed by their titles; the collection
        // initializer calls Add, which throws if two keys are equal.
        IDictionary<string, IDictionary<string, string>> ret = new Dictionary<string, IDictionary<string, string>>
        {
          { Constants.UI.SYSINFO, BaseInformation.GetSystemInformation() },
          { Constants.UI.XTOOLS, AdditionalInformation.GetXToolsInformation() },
          { Constants.UI.LICENSE, Information.GetLicenseInfo() }
        };

        return ret;
    }
}
