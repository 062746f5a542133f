/*
 * Records a statistics flag when the user closes a window, either through the system Close command
 * or through the close button in the Metro window template. The constructor checks its arguments
 * and subscribes to Loaded. Only then do the window handle and template exist, so that is when the
 * message hook is added and the button is looked up. The helper must be created before the window
 * loads, or nothing is hooked. WriteStatistics stores true for the component and property, and
 * ClearStatistics stores null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.View
{
    public sealed class WindowClosedByUserStatisticsHelper
    {
        private readonly Window _window;
        private readonly string _componentName;
        private readonly StatisticsPropertyType _property;

        public WindowClosedByUserStatisticsHelper(Window window, string componentName, StatisticsPropertyType property = StatisticsPropertyType.DialogClosedByUser)
        {
            if (window == null)
                throw new ArgumentNullException(nameof(window));

            // A null window throws ArgumentNullException, and a null or empty component name
            // throws ArgumentException with the key string as its message.
            if (!string.IsNullOrEmpty(componentName))
               _window = window;
            else
               throw new ArgumentException("QuickLinkConfig_ComponentName_Error_Empty", nameof(componentName));

            _componentName = componentName;
            _property = property;

            _window.Loaded += Window_Loaded;
        }

        public void WriteStatistics()
        {
            StatisticsManager.SetValue(_componentName, _property, true);
        }

        public void ClearStatistics()
        {
            StatisticsManager.SetValue(_componentName, _property, null);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            HwndSource hwndSource = HwndSource.FromHwnd(new WindowInteropHelper(_window).Handle);

            if (hwndSource != null)
                hwndSource.AddHook(WndProc);

            Button btnClose = GetCloseButton();
            if (btnClose != null)
            {
                btnClose.Click += btnClose_Click;
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            WriteStatistics();
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
        {
            const int WM_SYSCOMMAND = 0x112;
            const int SC_CLOSE = 0xF060;

            // WM_SYSCOMMAND with SC_CLOSE comes from the title bar close, the system menu or
            // Alt+F4.
            if (msg == WM_SYSCOMMAND && (int)wParam == SC_CLOSE)
            {
                WriteStatistics();
            }

            // The hook returns zero and never sets handled, so the close goes on as normal.
            return IntPtr.Zero;
        }

        private Button GetCloseButton()
        {
            // If there is no template, or the named part is missing or not a Button, this returns
            // null and button clicks are not counted.
            return _window.Template?.FindName("MetroWindow_CloseWindowButton", _window) as Button;
        }
    }
}
