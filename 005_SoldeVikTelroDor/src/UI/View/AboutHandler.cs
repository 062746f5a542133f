using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using SoldeVik.TelroDor.Core;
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

            ApplicationRegistryUtils.SetUserPopupWindowLocation($"{MethodBase.GetCurrentMethod().DeclaringType.Name}.Window", dialog);
        }

        public void RequestInstallLicense(Action action)
        {
            try
            {
                CreditHandler.RegisterXTools(App.GetCodeBase(), (b) =>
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
                LogUtils.Error(ex, MethodBase.GetCurrentMethod().DeclaringType);
                ShowMessageBox(ExceptionDataHandler.GetData(ex), "Ok".Localize());
            }
        }

        public void RequestUninstallLicense(Action action)
        {
            try
            {
                CreditHandler.UnregisterXTools(App.GetCodeBase(), (b) =>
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
                LogUtils.Error(ex, MethodBase.GetCurrentMethod().DeclaringType);
                ShowMessageBox(ExceptionDataHandler.GetData(ex), "Ok".Localize());
            }
        }
    }
}
