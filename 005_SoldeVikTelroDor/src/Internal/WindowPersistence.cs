using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary> 
    /// saves and restores window size/location info in the registry. 
    /// </summary> 
    internal static class WindowPersistence
    {
        private const string LocationXValue = "Location.X";
        private const string LocationYValue = "Location.Y";
        private const string SizeHeightValue = "Size.Height";
        private const string SizeWidthValue = "Size.Width";
        private const string WindowStateValue = "WindowState";
        private const string WindowsKey = @"Software\SoldeVik\TelroDor\Windows\";

        #region Public Methods

        /// <summary>
        /// Restore the saved placement, show the dialog and save its placement when it closes
        /// </summary>
        /// <param name="windowName">must be unique across Esri hosted app</param>
        /// <param name="window">window to show</param>
        public static bool? ShowDialog(string windowName, Window window)
        {
            WindowPersistence.LoadPrefsEx(windowName, window);

            var result = window.ShowDialog();

            WindowPersistence.SavePrefsEx(windowName, window);

            return result;
        }

        /// <summary>
        /// Restore the saved placement, save it again when the window closes and show the window
        /// </summary>
        /// <param name="windowName">must be unique across Esri hosted app</param>
        /// <param name="window">window to show</param>
        public static void AttachWindowPersistence(string windowName, Window window)
        {
            WindowPersistence.LoadPrefsEx(windowName, window);

            window.Closed += (sender, args) => WindowPersistence.SavePrefsEx(windowName, window);

            window.Show();
        }
        
        #endregion // Public Methods

        #region Private Methods

        /// <summary>
        /// attempts to load preferences from the registry 
        /// </summary>
        /// <param name="windowName">the subkey containing the stored data</param>
        /// <param name="window">window to restore</param>
        private static void LoadPrefsEx(string windowName, Window window)
        {
            if (windowName is null)
                throw new Exception("key was null.");

            if (window == null)
                throw new Exception("window was null.");

            try
            {
                using (var regKey = WindowPersistence.RegGetCreateWindowSubKey(windowName, false))
                {
                    // if the subkey doesn't exist, get outta here. 
                    if (regKey == null)
                        return;

                    var x = Convert.ToDouble(regKey.GetValue(LocationXValue, 0));
                    var y = Convert.ToDouble(regKey.GetValue(LocationYValue, 0));
                    var w = Convert.ToDouble(regKey.GetValue(SizeWidthValue, window.Width));
                    var h = Convert.ToDouble(regKey.GetValue(SizeHeightValue, window.Height));
                    var s = (WindowState)regKey.GetValue(WindowStateValue, (int)window.WindowState);

                    // A window that stores its own settings gets all values of the subkey
                    if (window is ISettingsSerializer settings)
                    {
                        var dict = regKey.GetValueNames().ToDictionary(regKeyValueName => regKeyValueName, regKey.GetValue);

                        settings.Deserialize(dict);
                    }

                    var rectangle = new Rect(x, y, w, h);
                    var workingArea = new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop, SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);

                    // Only restore when the saved bounds are on a screen
                    if (workingArea.IntersectsWith(rectangle))
                    {
                        if (s != WindowState.Minimized)
                        {
                            window.WindowStartupLocation = WindowStartupLocation.Manual;

                            window.Left = x;
                            window.Top = y;

                            // Size is only restored for resizable windows
                            if (window.ResizeMode == ResizeMode.CanResize || window.ResizeMode == ResizeMode.CanResizeWithGrip)
                            {
                                var size = new Size(window.MaxWidth, window.MaxHeight);
                                if (!size.IsEmpty)
                                {
                                    w = Math.Min(w, size.Width);
                                    h = Math.Min(h, size.Height);
                                }

                                var windowMinSize = new Size(window.MinWidth, window.MinHeight);
                                if (!windowMinSize.IsEmpty)
                                {
                                    w = Math.Max(w, windowMinSize.Width);
                                    h = Math.Max(h, windowMinSize.Height);
                                }

                                window.Width = w;
                                window.Height = h;
                            }

                            window.WindowState = s;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SingletonHolder0275.LogException(ex);
            }
        }

        /// <summary>
        /// Attempt to save to the registry 
        /// </summary> 
        private static void SavePrefsEx(string windowName, Window window)
        {
            if (windowName is null)
                throw new Exception("key was null.");

            if (window == null)
                throw new Exception("window was null.");

            try
            {
                // create the subkey  
                using (var regKey = WindowPersistence.RegGetCreateWindowSubKey(windowName, true))
                {
                    if (regKey == null)
                        return;

                    // dump the info we need to restore to the registry 
                    regKey.SetValue(LocationXValue, window.Left);
                    regKey.SetValue(LocationYValue, window.Top);

                    if (window.WindowState == WindowState.Normal)
                    {
                        regKey.SetValue(SizeHeightValue, window.ActualHeight);
                        regKey.SetValue(SizeWidthValue, window.ActualWidth);
                    }
                    else
                    {
                        regKey.SetValue(SizeHeightValue, window.Height);
                        regKey.SetValue(SizeWidthValue, window.Width);
                    }
                    regKey.SetValue(WindowStateValue, (int)window.WindowState);

                    // a window that stores its own settings adds its values to the subkey
                    if (window is ISettingsSerializer settings)
                    {
                        var dict = new Dictionary<string, object>();

                        settings.Serialize(dict);

                        foreach (var keyValuePair in dict)
                        {
                            regKey.SetValue(keyValuePair.Key, keyValuePair.Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SingletonHolder0275.LogException(ex);
            }
        }


        /// <summary>
        /// opens or creates the subkey holding the window's preferences
        /// </summary>
        private static RegistryKey RegGetCreateWindowSubKey(string subKey, bool writable)
        {
            return writable ? Registry.CurrentUser.CreateSubKey(WindowsKey + subKey) : Registry.CurrentUser.OpenSubKey(WindowsKey + subKey);
        }  
        
        #endregion // Private Methods  
    }
}
