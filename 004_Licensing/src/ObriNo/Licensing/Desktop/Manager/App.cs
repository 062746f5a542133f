/*
 * Start of the licence manager program. The command line names the action ("/action:<ActionType>");
 * OpenMainWindow (the default) opens the main window, OpenInstallLicense and OpenInstallTrialLicense
 * the install wizard (LicenseManipulator.GetWizardAction), the other actions are carried out by
 * LicenseManipulator.Execute. A failure, a misspelt action included, is shown and gives exit code 1.
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using ObriNo.Licensing.Desktop.Manager.Toolkit;

    public sealed class App : Application
    {
        [STAThread]
        public static int Main(string[] args)
        {
            IDictionary<string, string> arguments = CommandLineInterpreter.Parse(args);
            try
            {
                ActionType action = LicenseManipulator.GetAction(arguments);
                if (action == ActionType.OpenMainWindow)
                {
                    return new App().Run(new MainWindow());
                }
                if (LicenseManipulator.GetWizardAction(action) is ActionType finishAction)
                {
                    return new App().Run(new InstallLicenseWizard(finishAction));
                }
                LicenseManipulator.Execute(action, arguments);
                return 0;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return 1;
            }
        }
    }
}
