/*
 * Code-behind for a dialog bound to an AutoFixDataSourceVM. It sets the window language from the
 * current culture, closes the window when the view model raises RequestClose, and handles the
 * close and help commands. Help takes the help id from the shared DataSourceManagerTool instance
 * and passes it to the localized help provider.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels.DataSourceManager;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.Tools.DataSourceManager;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.View.DataSourceManager
{
    /// <summary>
    /// Interaction logic for AutoFixDataSourceWindow.xaml
    /// </summary>
    public partial class AutoFixDataSourceWindow : MetroWindow
    {
        #region Public Constructors

        public AutoFixDataSourceWindow()
        {
            // This is set before InitializeComponent so that bindings in the XAML format numbers
            // and dates with the user's culture instead of the WPF default en-US.
            Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        #endregion Public Constructors
        #region Private Methods

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Other data contexts, including null when the context is cleared, are ignored.
            if (e.NewValue is not AutoFixDataSourceVM vm) return;

            // A handler is added each time a view model of this type is assigned.
            vm.RequestClose += (senser, args) => Close();
        }

        private void CloseWindowCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // If another handler has already handled the command, the window stays open.
            if (e.Handled)
                return;

            this.Close();
        }

        private void CloseWindowCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void HelpBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            // Marking the event handled stops the CanExecute query from routing further up the
            // tree.
            e.Handled = true;
        }

        private void HelpBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var result = XtSingleton<DataSourceManagerTool>.Instance.HelpId;
            // No element is passed, so the topic comes only from the tool's help id.
            LocalizedHelpProvider.Instance.ShowHelp(null, result);
        }

        #endregion Private Methods
    }
}
