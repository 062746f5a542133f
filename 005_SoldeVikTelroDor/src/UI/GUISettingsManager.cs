/*
 * Saves a WPF window's position, size and state as values in a registry subkey under
 * HKEY_CURRENT_USER, named by the caller, and restores them later. ShowDialog ties the steps
 * together: it loads the settings, optionally attaches a native owner window, shows the dialog
 * modally, and then saves after it closes. Windows that implement IGuiSettings also read and write
 * their own values in the same subkey through a name-to-value dictionary. The subkey is only
 * opened, never created, so both load and save do nothing until it exists. Null arguments throw,
 * but registry or conversion errors are logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using Microsoft.Win32;
using SoldeVik.TelroDor;

namespace SoldeVik.TelroDor.UI
{
    static public class GuiSettingsManager
    {
        private const string LOCATION_X = "Location.X";
        private const string LOCATION_Y = "Location.Y";
        private const string HEIGHT = "Size.Height";
        private const string WIDTH = "Size.Width";
        private const string WINDOW_STATE = "WindowState";

        public static bool? ShowDialog(string windowName, Window window, IntPtr? ownerHwnd = null)
        {
            LoadSettings(windowName, window);
            // A zero or absent handle is skipped; WindowInteropHelper lets a native Win32 handle,
            // not only a WPF Window, own the dialog.
            if (ownerHwnd.HasValue && ownerHwnd.Value != IntPtr.Zero)
            {
                WindowInteropHelper helper = new WindowInteropHelper(window);
                helper.Owner = ownerHwnd.Value;
            }
            bool? result = window.ShowDialog();
            // Settings are saved whatever the dialog result, and only after ShowDialog returns, so
            // they reflect the window's geometry at close.
            SaveSettings(windowName, window);

            return result;
        }

        public static void LoadSettings(string windowName, Window window)
        {
            if (windowName == null)
            {
                throw new ArgumentNullException(nameof(windowName));
            }

            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }

            try
            {
                using (RegistryKey regKey = OpenSettingsKey(windowName, false))
                {
                    if (regKey == null)
                    {
                        return;
                    }

                    double left = Convert.ToDouble(regKey.GetValue(LOCATION_X, 0));
                    double top = Convert.ToDouble(regKey.GetValue(LOCATION_Y, 0));
                    double height = Convert.ToDouble(regKey.GetValue(HEIGHT, window.Height));
                    double width = Convert.ToDouble(regKey.GetValue(WIDTH, window.Width));
                    // The state was written as an int, which the registry returns as an int, so
                    // the unboxing cast to the enum works.
                    WindowState state = (WindowState)regKey.GetValue(WINDOW_STATE, (int)window.WindowState);

                    IGuiSettings extraSettings = window as IGuiSettings;
                    if (extraSettings != null)
                    {
                        string[] allKeys = regKey.GetValueNames();

                        // Every value name in the key is passed on, including the five geometry
                        // names.
                        var settings = allKeys.ToDictionary(keyName => keyName, regKey.GetValue);
                        extraSettings.Load(settings);
                    }

                    var rect = new Rect(left, top, width, height);
                    var area = new Rect(SystemParameters.VirtualScreenLeft, SystemParameters.VirtualScreenTop, SystemParameters.VirtualScreenWidth, SystemParameters.VirtualScreenHeight);
                    // Example: left 3000, width 800 on a 0–1920 virtual screen gives 3000–3800,
                    // which does not intersect, so the window keeps its defaults. Extra settings
                    // were already loaded by then.
                    if (!area.IntersectsWith(rect))
                    {
                        return;
                    }

                    // A window saved while minimized gets no position, size or state restored.
                    if (state != WindowState.Minimized)
                    {
                        // Without Manual, the startup location setting would override the Left and
                        // Top values assigned next.
                        window.WindowStartupLocation = WindowStartupLocation.Manual;

                        window.Left = left;
                        window.Top = top;

                        // Fixed-size windows keep their designed size, and only the position is
                        // restored.
                        if (window.ResizeMode == ResizeMode.CanResize || window.ResizeMode == ResizeMode.CanResizeWithGrip)
                        {
                            // Clamps the stored size into the Min/Max range. Example: stored width
                            // 200 with MinWidth 300 becomes 300, and the default infinite MaxWidth
                            // leaves it unchanged.
                            Size desiredSize = new Size(window.MinWidth, window.MinHeight);
                            if (!desiredSize.IsEmpty)
                            {
                                height = Math.Max(height, desiredSize.Height);
                                width = Math.Max(width, desiredSize.Width);
                            }

                            var maxSize = new Size(window.MaxWidth, window.MaxHeight);
                            if (!maxSize.IsEmpty)
                            {
                                height = Math.Min(height, maxSize.Height);
                                width = Math.Min(width, maxSize.Width);
                            }

                            window.Width = width;
                            window.Height = height;
                        }

                        window.WindowState = state;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure, for example a value that does not parse as a number, whatever was
                // already applied to the window stays.
                ErrorHandler.AppendToErrorLog(ex);
            }
        }

        public static void SaveSettings(string windowName, Window window)
        {
            if (windowName == null)
            {
                throw new ArgumentNullException(nameof(windowName));
            }

            if (window == null)
            {
                throw new ArgumentNullException(nameof(window));
            }

            try
            {
                using (RegistryKey regKey = OpenSettingsKey(windowName, true))
                {
                    if (regKey == null)
                    {
                        return;
                    }

                    regKey.SetValue(LOCATION_X, window.Left);
                    regKey.SetValue(LOCATION_Y, window.Top);
                    // Outside Normal state, Width and Height keep the size set for the normal
                    // window rather than the maximized size. In Normal state, the Actual values
                    // give the laid-out size, which matters when Width is unset (NaN).
                    if (window.WindowState != WindowState.Normal)
                    {
                        regKey.SetValue(HEIGHT, window.Height);
                        regKey.SetValue(WIDTH, window.Width);
                    }
                    else
                    {
                        regKey.SetValue(HEIGHT, window.ActualHeight);
                        regKey.SetValue(WIDTH, window.ActualWidth);
                    }
                    regKey.SetValue(WINDOW_STATE, (int)window.WindowState);

                    // Extra values go into the same key under their own names, so a name matching
                    // a geometry name overwrites that value.
                    if (window is IGuiSettings extraSettings)
                    {
                        Dictionary<string, object> settings = new Dictionary<string, object>();
                        extraSettings.Save(settings);
                        foreach (KeyValuePair<string, object> kvp in settings)
                        {
                            regKey.SetValue(kvp.Key, kvp.Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.AppendToErrorLog(ex);
            }
        }

        /// <summary>
        /// keyName is a path relative to HKEY_CURRENT_USER. A missing subkey yields null, which
        /// both callers treat as nothing to load or save.
        /// </summary>
        private static RegistryKey OpenSettingsKey(string keyName, bool writable)
        {
            return Registry.CurrentUser.OpenSubKey(keyName, writable);
        }
    }
}
