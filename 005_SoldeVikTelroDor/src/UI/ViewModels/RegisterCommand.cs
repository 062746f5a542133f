/*
 * Command that starts registration through LicenseManager.Instance.Register and closes the window
 * passed as the command parameter, handing it the result reported to the callback.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
	using System.Runtime.CompilerServices;
	using Helpers;
	using UI.View;
	using System;
	using System.Windows;
	using System.Windows.Input;
	using SoldeVik.TelroDor.ArcGISPro;
	using SoldeVik.TelroDor.Internal;
	internal sealed class RegisterCommand : CommandViewModel
	{
		public RegisterCommand()
		{
			this.Name = Resources.RegisterCommandName;
		}
		public override ICommand CreateCommand()
		{
			return new RelayCommand(delegate(object obj)
			{
				// Both the callback and the error box use this window, so the command parameter is
				// expected to be the LicenseNotificationWindow.
				LicenseNotificationWindow licenseNotificationWindow = obj as LicenseNotificationWindow;
				try
				{
					// The finally block resets the cursor as soon as Register returns, which may
					// be before the callback runs.
					Mouse.OverrideCursor = Cursors.Wait;
					LicenseManager.Instance.Register(delegate(bool result)
					{
						// The callback may run off the UI thread, so CloseWindow is marshalled to
						// the window's dispatcher whenever the current thread lacks access.
						if (!licenseNotificationWindow.Dispatcher.CheckAccess())
						{
							licenseNotificationWindow.Dispatcher.Invoke(new Action<bool>(licenseNotificationWindow.CloseWindow), new object[] { result });
							return;
						}
						licenseNotificationWindow.CloseWindow(result);
					});
				}
				catch (Exception exception)
				{
					// An exception raised while starting registration is shown in an error box
					// owned by the window and titled with the product name.
					MessageBox.Show(licenseNotificationWindow, exception.Message, Resources.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
				}
				finally
				{
					Mouse.OverrideCursor = null;
				}
			});
		}
	}
}
