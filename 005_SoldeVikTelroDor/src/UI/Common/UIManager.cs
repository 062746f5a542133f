using SoldeVik.TelroDor.MahApps.Metro.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SoldeVik.TelroDor.UI.Common
{
    public static partial class UIManager
    {
        // Fixed values
        private static readonly Dictionary<string, double> FontSizeBaseValues = new Dictionary<string, double>
        {
            { "FontSizeResource1", 12 },
            { "FontSizeResource2", 20 },
            { "FontSizeResource3", 14 },
            { "FontSizeResource4", 20 },
            { "FontSizeResource5", 16 },
            { "FontSizeResource6", 11 }
        };
        private static readonly Dictionary<string, double> MarginBaseValues = new Dictionary<string, double>
        {
            { "MarginResource1", 29 },
            { "MarginResource2", 30 },
            { "MarginResource3", 20 },
            { "MarginResource4", 10 },
            { "MarginResource5", 5 }
        };
        /// <summary>
        /// Width of the left panel in the wizard dialogs
        /// </summary>
        public static readonly double DialogLeftPanelWidth = 232;
        /// <summary>
        /// Negative width of the left panel in the wizard dialogs. Used in custom wizard dialog to hide lef pannel
        /// </summary>
        public static readonly double DialogLeftPanelInverseWidth = -DialogLeftPanelWidth;
        private static readonly Dictionary<HeaderFontSizeType, double> HeaderFontSizeScales = new Dictionary<HeaderFontSizeType, double>
        {
            { HeaderFontSizeType.Compact, 1 },
            { HeaderFontSizeType.Standard, 1 }
        };
        private static readonly Dictionary<VerticalSpacesSizeType, double> VerticalSpacesSizeScales = new Dictionary<VerticalSpacesSizeType, double>
        {
            { VerticalSpacesSizeType.Compact, 0.4 },
            { VerticalSpacesSizeType.Standard, 1 }
        };

        /// <summary>
        /// Overall UI scale resource key to be used in standard controls so they can be resized based on current UI settings.
        /// </summary>
        /// <example>
        /// Use it like this: 
        /// <Label Height="{DynamicResource XtUIScale}" Width="{DynamicResource XtUIScale}" />
        /// </example>
        private const string OverallUIScaleResourceKey = "XtUIScale";

        public static event EventHandler<UICoefficientChangedArgs> UICoefficientChanged;
        public static event EventHandler<bool> ShowLeftPanelChanged;

        private static Tools.Settings.BehaviorSettings Behavior => Common.Behavior.Settings;

        /// <summary>
        /// Actual width of the window based on UI scaling
        /// </summary>
        public static double DialogLeftPanelActualWidth => DialogLeftPanelWidth * CurrentUIScale;

        public static readonly double WizardMinWidth = 800;
        public static readonly double WizardMinHeight = 600;
        public static double CurrentUIScale
        {
            get
            {
                var viewConfig = Behavior.GetViewConfig(Behavior.GeneralViewType);
                return (viewConfig == null) ? 1: viewConfig.UICoef_Overall;
            }
        }

        public static bool ShowLeftPanelInDialogs
        {
            get => Behavior?.GetViewConfig(Behavior.GeneralViewType).IsPreviewPanelShown ?? true;
            set
            {
                var toolSettings = Behavior;
                if (toolSettings == null)
                    return;
                toolSettings.GetViewConfig(Behavior.GeneralViewType).IsPreviewPanelShown = value;
                Common.Behavior.Save(toolSettings);
            }
        }

        /// <summary>
        /// Apply appropriate scaling to FrameworkElement for all UI scale types.
        /// This will set all properties based on UI scaling for that scale type.
        /// Used to scale static "Shared" dialogs/windows.
        /// Use this to apply scaling only once when control/window is created.
        /// </summary>
        /// <param name="element"></param>
        public static void ApplyScale(FrameworkElement element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            foreach (UIScaleType scaleType in Enum.GetValues(typeof(UIScaleType)))
            {
                ApplyScale(element, scaleType);
            }
        }

        /// <summary>
        /// Apply appropriate scaling to FrameworkElement for the given UI scale type.
        /// This will set all properties based on UI scaling for that scale type.
        /// Used to scale static "Shared" dialogs/windows.
        /// Use this to apply scaling only once when control/window is created.
        /// </summary>
        /// <param name="element">Element to apply scaling to</param>
        public static void ApplyScale(FrameworkElement element, UIScaleType scaleType)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));
            var toolSettings = Behavior;
            if (toolSettings == null)
                return;
            switch (scaleType)
            {
                case UIScaleType.Overall:
                    element.ApplyOverallScale(UIScaleType.Overall, Common.Behavior.GetUIScale(toolSettings));
                    break;
                case UIScaleType.Font:
                    element.ApplyOverallScale(UIScaleType.Font, HeaderFontSizeScales[toolSettings.GeneralViewUICoef_HeaderFontSize]);
                    break;
                case UIScaleType.VerticalSpace:
                    element.ApplyOverallScale(UIScaleType.VerticalSpace, VerticalSpacesSizeScales[toolSettings.GeneralViewUICoef_VerticalSpaceSize]);
                    break;
                default:
                    // Do nothing
                    break;
            }
        }

        /// <summary>
        /// Apply specific scale to UI element for all UI scale types.
        /// This will set all properties based on given scale value.
        /// Use this when you need to apply scaling consitently on control tree 
        /// that has element as a root.
        /// This function will:
        /// * Apply scaling on element.
        /// * Apply scaling on elements resources.
        /// * Apply scaling control tree.
        /// </summary>
        /// <param name="element"></param>
        public static void ApplySpecificScale(FrameworkElement element, double scale)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            foreach (UIScaleType scaleType in Enum.GetValues(typeof(UIScaleType)))
            {
                element.ApplyOverallScale(scaleType, scale);
            }
        }

        /// <summary>
        /// Apply specific scale to UI element for given UI scale type.
        /// This will set all properties based on given scale value.
        /// Use this when you need to apply scaling consitently on control tree 
        /// that has element as a root.
        /// This function will:
        /// * Apply scaling on element.
        /// * Apply scaling on elements resources.
        /// * Apply scaling control tree.
        /// </summary>
        /// <param name="element"></param>
        public static void ApplySpecificScale(FrameworkElement element, UIScaleType scaleType, double scale)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            // Check if element is UserControl and apply UI scale on its resources
            // If it's a window skip UI scale on its resources because
            // Window resources will be merged in app level resources and share 
            // resources with all other windows and artificats.
            if (element is UserControl && !(element is Window))
            {
                var resources = element.Resources;
                if (resources != null)
                {
                    switch (scaleType)
                    {
                        case UIScaleType.Overall:
                            {
                                resources[OverallUIScaleResourceKey] = scale;
                                break;
                            }
                        case UIScaleType.Font:
                            foreach (var fontResource in FontSizeBaseValues)
                            {
                                resources[fontResource.Key] = fontResource.Value * scale;
                            }
                            element.SetValue(TextOptions.TextFormattingModeProperty,
                                Math.Abs(scale - 1) < 0.0001 ? TextFormattingMode.Ideal : TextFormattingMode.Display);
                            break;
                        case UIScaleType.VerticalSpace:
                            foreach (var marginResource in MarginBaseValues)
                            {
                                resources[marginResource.Key] = marginResource.Value * scale;
                            }
                            break;
                    }
                }
            }
            foreach (var child in element.Descendents().OfType<FrameworkElement>())
            {
                child.ApplyOverallScale(scaleType, scale);
            }
        }

        private static void ApplyResourceDictionaryEntries(ResourceDictionary oldRd, ResourceDictionary newRd)
        {
            foreach (var sourceRd in newRd.MergedDictionaries)
            {
                ApplyResourceDictionaryEntries(oldRd, sourceRd);
            }
            foreach (DictionaryEntry entry in newRd)
            {
                if (oldRd.Contains(entry.Key))
                    oldRd.Remove(entry.Key);
                oldRd.Add(entry.Key, entry.Value);
            }

        }

        public static void OnHeaderFontSizeChanged(HeaderFontSizeType value)
        {
            OnUICoefficientChanged(UIScaleType.Font, HeaderFontSizeScales[value]);
        }

        public static void OnVerticalSpacesSizeChanged(VerticalSpacesSizeType value)
        {
            OnUICoefficientChanged(UIScaleType.VerticalSpace, VerticalSpacesSizeScales[value]);
        }

        public static void OnUICoefficientChanged(UIScaleType scaleType, double value)
        {
            var ev = UICoefficientChanged;
            if (ev == null)
                return;
            ev(null, new UICoefficientChangedArgs(scaleType, value));
        }

        public static void OnShowLeftPanelChanged(bool showLeftPanel)
        {
            var ev = ShowLeftPanelChanged;
            if (ev == null)
                return;
            ev(null, showLeftPanel);
        }

        /// <summary>
        /// Set wizard minimium size based on UI scale.
        /// Wizard minimum size needs to be at least width of left panel.
        /// If left panel is not part of the the dialog, white space of
        /// the same size need to be present to preserve wizard
        /// look and feel.
        /// </summary>
        /// <param name="window"></param>
        public static void SetWizardMinSize(Window window)
        {
            var minWidth = WizardMinWidth;

            if (!ShowLeftPanelInDialogs)
            {
                minWidth -= DialogLeftPanelWidth;
            }


            var minHeight = WizardMinHeight;
            var uiScale = CurrentUIScale;
            SetDialogMinSize(window, minWidth * uiScale, minHeight * uiScale);
        }

        public static void SetDialogMinSize(Window window, double minWidth, double minHeight)
        {
            // Get screen size based on window.
            if (window == null)
                return;

            // Adapt UI to window state
            if (window.WindowState == WindowState.Maximized)
            {
                // When window is maximized set target minimium size based on current screen size.
                var screen = window.GetCurrentScreen();
                minWidth = Math.Min(minWidth, screen.Width);
                minHeight = Math.Min(minHeight, screen.Height);
            }
            else if (window.WindowState == WindowState.Normal)
            {
                // When window is in normal state use minimium size but limit by max screen size
                var screens = System.Windows.Forms.Screen.AllScreens;
                minWidth = Math.Min(minWidth, screens.Select(b => b.WorkingArea.Width).Max());
                minHeight = Math.Min(minHeight, screens.Select(b => b.WorkingArea.Height).Max());
            }

            //  Don't let that window be shrunk down smaller than that content...
            window.MinHeight = minHeight;
            window.MinWidth = minWidth;
        }

        public static void SetWindowWidth(Window window, double width)
        {

            if (window == null)
                return;
            // Keep the window within the screen width
            var padding = window.Left + width - SystemParameters.PrimaryScreenWidth;
            if (padding > 0)
                width -= padding;

            window.Width = width;
        }
    }
}
