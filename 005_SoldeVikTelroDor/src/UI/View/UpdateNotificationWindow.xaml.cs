/*
 * Shows an update notice that sets its language from the current culture and can be closed through
 * a command. After Loaded, Activate is queued at Input priority, so it runs after the pending
 * layout and render work.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Threading;

namespace SoldeVik.TelroDor.UI.View
{
   /// <summary>
   /// Interaction logic for UpdateNotificationWindow.xaml
   /// </summary>
   public partial class UpdateNotificationWindow
   {
      public UpdateNotificationWindow()
      {
         Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
         InitializeComponent();

         Loaded += (_, _) => Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => Activate()));
      }

      private void CloseWindowCommand_Executed(object sender, ExecutedRoutedEventArgs e)
      {
         e.Handled = true;
         Close();
      }

      /// <summary>
      /// The close command is always enabled.
      /// </summary>
      private void CloseWindowCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
      {
         e.CanExecute = true;
         e.Handled = true;
      }
   }
}
