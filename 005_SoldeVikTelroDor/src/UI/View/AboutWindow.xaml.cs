/*
 * Code-behind for an about window. It counts window opens and site-link clicks in the statistics
 * store and opens the link in the system's default handler. On activation it gives keyboard focus
 * to the site link if nothing else has focus, and the close command binding closes the window.
 * Both statistics calls use the class name as the key, "AboutWindow", taken from the method's
 * declaring type.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.MahApps.Metro;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View
{
    public partial class AboutWindow : MetroWindow
    {
        internal static readonly ThemeType Theme = ThemeType.Light;
        internal static readonly AccentType Accent = AccentType.Green;

        public AboutWindow()
        {
            InitializeComponent();
            // The open is counted on Loaded, after the content is loaded, rather than in the
            // constructor.
            Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            StatisticsManager.IncreaseValue(MethodBase.GetCurrentMethod().DeclaringType.Name, StatisticsPropertyType.Open);
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);

        }

        protected override void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);

            // Focus is only moved when nothing holds it, so reactivating the window does not take
            // focus from the element the user last used.
            if (Keyboard.FocusedElement == null)
            {
                LinkToSite.Focus();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            StatisticsManager.IncreaseValue(MethodBase.GetCurrentMethod().DeclaringType.Name, StatisticsPropertyType.GoToSite);

            innerHandle(e);

            // This local function's parameter shadows the outer e, but both refer to the same
            // event args.
            void innerHandle(RequestNavigateEventArgs e)
            {
                // Setting Handled stops the Hyperlink from trying to navigate inside the window
                // itself.
                e.Handled = true;
                // UseShellExecute must be true for a plain URL to open in the default browser,
                // because on .NET Core it defaults to false.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.ToString()) { UseShellExecute = true });
            }
        }

        private void CloseWindowCommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // If another binding has already handled the command, Close is skipped so it does not
            // run twice.
            if (e.Handled)
                return;

            e.Handled = true;
            Close();
        }

        private void CloseWindowCommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Closing is allowed in every state, and Handled stops the query from routing further.
            e.CanExecute = true;
            e.Handled = true;
        }

        private void HelpBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void HelpBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
