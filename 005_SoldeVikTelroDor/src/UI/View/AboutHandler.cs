/*
 * Handles requests raised from the about view: it opens a system information dialog owned by the
 * window, and installs or removes a license, then runs a caller's callback. Both license methods
 * send the callback to the UI thread through the window's Dispatcher. If the callback is already
 * on that thread it runs directly; otherwise Dispatcher.Invoke runs it and blocks until it
 * finishes. Exceptions thrown in these calls are logged under the class name and shown to the user
 * in a message with an OK button. All three methods use _window, which comes from the base
 * WindowHandler.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.View
{
    public class AboutHandler : WindowHandler
    {
        public AboutHandler(Window window) : base(window)
        {
            if (window is null) throw new ArgumentNullException(nameof(window));
        }

        public void RequestOpenInfoDialog(IDictionary<string, IDictionary<string, string>> dict)
        {
            if (_window is null) throw new ArgumentException("Window must be not null!");

            var dialog = new SystemInformationWindow();
            dialog.SetValues(dict);
            dialog.InitWindow(_window);

            // The persistence key is built from the declaring type, so here it is
            // "AboutHandler.Window".
            WindowPersistence.AttachWindowPersistence($"{MethodBase.GetCurrentMethod().DeclaringType.Name}.Window", dialog);
        }

        public void RequestInstallLicense(Action action)
        {
            try
            {
                // The bool passed to this callback is not read, so the action runs whatever value
                // Register supplies.
                LicenseManager.Instance.Register((b) =>
                {
                    if (_window.Dispatcher.CheckAccess())
                    {
                        action();
                    }
                    else
                    {
                        _window.Dispatcher.Invoke(action);
                    }
                });
            }
            catch (Exception ex)
            {
                Log.Error(ex, MethodBase.GetCurrentMethod().DeclaringType.Name);
                RequestShowMessage(ex.Message, Dialogs.Strings.OK);
            }
        }

        public void RequestUninstallLicense(Action action)
        {
            try
            {
                // The lambda is created and invoked at once with the removal result. The `is { }`
                // pattern short-circuits, so RemoveLicense is only called when a license exists;
                // otherwise false is passed.
                new Action<bool>((b) =>
                {
                    if (_window.Dispatcher.CheckAccess())
                    {
                        action();
                    }
                    else
                    {
                        _window.Dispatcher.Invoke(action);
                    }
                })(LicenseManager.Instance.License is { } license && LicenseManager.RemoveLicense(license));
            }
            catch (Exception ex)
            {
                Log.Error(ex, MethodBase.GetCurrentMethod().DeclaringType.Name);
                RequestShowMessage(ex.Message, Dialogs.Strings.OK);
            }
        }
    }
}
