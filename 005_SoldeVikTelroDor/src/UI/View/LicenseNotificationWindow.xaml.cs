/*
 * Shows a license notice whose Register button lets the user edit or create a license, then closes
 * itself with a dialog result. The register click shows a wait cursor and passes the main window
 * and a local callback to Registration.EditOrCreateLicense. That callback moves onto the window's
 * UI thread if it is not already there and calls CloseWindow with the bool it receives. OnClosed
 * sets _isClosed, which CloseWindow checks so it can skip windows that are already closed.
 */
using System;
using System.Globalization;
using SoldeVik.TelroDor.Core;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace SoldeVik.TelroDor.UI.View
{
   /// <summary>
   /// Interaction logic for LicenseNotificationWindow.xaml
   /// </summary>
   public partial class LicenseNotificationWindow
   {
      private bool _isClosed;

      public LicenseNotificationWindow()
      {
         // Language is set before InitializeComponent so the XAML loads with the current culture
         // instead of the WPF default.
         Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
         InitializeComponent();
      }

      protected override void OnClosed(EventArgs e)
      {
         _isClosed = true;
         base.OnClosed(e);
      }

      private void CloseWindowCommand_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         e.Handled = true;
         Close();
      }

      private void CloseWindowCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
      {
         e.CanExecute = true;
         e.Handled = true;
      }

      private void OnRegisterButtonClick(object sender, RoutedEventArgs e)
      {
         try
         {
            // The cursor is reset in the finally block, so it is restored even when the license
            // call throws.
            Mouse.OverrideCursor = Cursors.Wait;

            Registration.EditOrCreateLicense(CoreApi.MainWindow, LicenseChanged);
         }
         catch (Exception ex)
         {
            MessageBox.Show(this, ex.Format(), "LicenseNotificationWindow_LicenseInitError", MessageBoxButton.OK, MessageBoxImage.Error);
         }
         finally
         {
            Mouse.OverrideCursor = null;
         }

         return;

         void LicenseChanged(bool licenseChanged)
         {
            // The callback may run on another thread, and Invoke blocks until the window has
            // closed on its own thread.
            if (!Dispatcher.CheckAccess())
            {
               Dispatcher.Invoke(new Action<bool>(CloseWindow), licenseChanged);
               return;
            }

            CloseWindow(licenseChanged);
         }
      }

      public void CloseWindow(bool withOkDlgResult)
      {
         // It returns early only when the window is both hidden and closed.
         if (!IsVisible && _isClosed)
            return;

         DialogResult = withOkDlgResult;
         Close();
      }
   }
}
