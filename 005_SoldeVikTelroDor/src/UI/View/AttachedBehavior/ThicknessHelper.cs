/*
 * Lets XAML set one side, or a pair of sides, of an element's Margin or Padding as a plain double
 * instead of a whole Thickness. Each attached property is registered with a change callback that
 * passes the new value and the sides it covers to UpdateMargin or UpdatePadding. Those methods
 * copy the element's current Thickness, overwrite only the named sides and assign the copy back.
 * The Get and Set accessors only read and write the attached value; the layout change happens
 * solely in the callbacks. When several of these properties target the same side, whichever
 * changed last wins.
 */
using System.Windows;
using System.Windows.Controls;


namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    /// <summary>
    /// Holds no state of its own: each value lives as an attached property on the element, and the
    /// element's real Margin or Padding is the only thing the callbacks write.
    /// </summary>
    public static class ThicknessHelper
    {
        /// <summary>
        /// Registered as a double with default 0; WPF runs the callback only when the value
        /// actually changes, so setting 0 on an element that never had this property set leaves
        /// Margin.Left untouched.
        /// </summary>
        public static readonly DependencyProperty MarginLeftProperty =
            System.Windows.DependencyProperty.RegisterAttached(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59307),
            typeof(double), typeof(ThicknessHelper),
            new System.Windows.PropertyMetadata(new System.Windows.PropertyChangedCallback((obj, args) =>
                UpdateMargin(obj, (double)args.NewValue, SideType.Left))));
        /// <summary>
        /// Returns the stored attached value, not the element's current Margin.Left; if Margin is
        /// later changed directly or by another property here, the two can differ.
        /// </summary>
        public static double GetMarginLeft(System.Windows.FrameworkElement element)
        {
            return (double)element.GetValue(ThicknessHelper.MarginLeftProperty);
        }
        /// <summary>
        /// Storing a different value fires the callback above, which is what rewrites Margin.Left.
        /// </summary>
        public static void SetMarginLeft(System.Windows.FrameworkElement element, double value)
        {
            element.SetValue(ThicknessHelper.MarginLeftProperty, value);
        }

        /// <summary>
        /// Same pattern as MarginLeft, but the callback writes only Margin.Top.
        /// </summary>
        public static readonly DependencyProperty MarginTopProperty =
            System.Windows.DependencyProperty.RegisterAttached(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62642),
            typeof(double), typeof(ThicknessHelper),
            new System.Windows.PropertyMetadata(new System.Windows.PropertyChangedCallback((obj, args) =>
                UpdateMargin(obj, (double)args.NewValue, SideType.Top))));
        public static double GetMarginTop(System.Windows.FrameworkElement element)
        {
            return (double)element.GetValue(ThicknessHelper.MarginTopProperty);
        }
        public static void SetMarginTop(System.Windows.FrameworkElement element, double value)
        {
            element.SetValue(ThicknessHelper.MarginTopProperty, value);
        }

        /// <summary>
        /// Same pattern, writing only Margin.Right.
        /// </summary>
        public static readonly DependencyProperty MarginRightProperty =
            System.Windows.DependencyProperty.RegisterAttached(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60823),
            typeof(double), typeof(ThicknessHelper),
            new System.Windows.PropertyMetadata(new System.Windows.PropertyChangedCallback((obj, args) =>
                UpdateMargin(obj, (double)args.NewValue, SideType.Right))));
        public static double GetMarginRight(System.Windows.FrameworkElement element)
        {
            return (double)element.GetValue(ThicknessHelper.MarginRightProperty);
        }
        public static void SetMarginRight(System.Windows.FrameworkElement element, double value)
        {
            element.SetValue(ThicknessHelper.MarginRightProperty, value);
        }

        /// <summary>
        /// Same pattern, writing only Margin.Bottom.
        /// </summary>
        public static readonly DependencyProperty MarginBottomProperty =
            System.Windows.DependencyProperty.RegisterAttached(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 62491),
            typeof(double), typeof(ThicknessHelper),
            new System.Windows.PropertyMetadata(new System.Windows.PropertyChangedCallback((obj, args) =>
                UpdateMargin(obj, (double)args.NewValue, SideType.Bottom))));
        public static double GetMarginBottom(System.Windows.FrameworkElement element)
        {
            return (double)element.GetValue(ThicknessHelper.MarginBottomProperty);
        }
        public static void SetMarginBottom(System.Windows.FrameworkElement element, double value)
        {
            element.SetValue(ThicknessHelper.MarginBottomProperty, value);
        }

        /// <summary>
        /// Passes both Top and Bottom to one UpdateMargin call, so they change together. Example:
        /// Margin 1,2,3,4 (left, top, right, bottom) with this set to 8 becomes 1,8,3,8; setting
        /// MarginTop to 5 afterwards gives 1,5,3,8.
        /// </summary>
        public static readonly DependencyProperty VerticalMarginProperty =
            System.Windows.DependencyProperty.RegisterAttached(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59649),
            typeof(double), typeof(ThicknessHelper),
            new System.Windows.PropertyMetadata(new System.Windows.PropertyChangedCallback((obj, args) =>
                UpdateMargin(obj, (double)args.NewValue, SideType.Top, SideType.Bottom))));
        public static double GetVerticalMargin(System.Windows.FrameworkElement element)
        {
            return (double)element.GetValue(ThicknessHelper.VerticalMarginProperty);
        }
        public static void SetVerticalMargin(System.Windows.FrameworkElement element, double value)
        {
            element.SetValue(ThicknessHelper.VerticalMarginProperty, value);
        }

        /// <summary>
        /// Writes Left and Right together; with Margin 1,2,3,4, setting 6 gives 6,2,6,4.
        /// </summary>
        public static readonly DependencyProperty HorizontalMarginProperty =
            System.Windows.DependencyProperty.RegisterAttached(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59675),
            typeof(double), typeof(ThicknessHelper),
            new System.Windows.PropertyMetadata(new System.Windows.PropertyChangedCallback((obj, args) =>
                UpdateMargin(obj, (double)args.NewValue, SideType.Left, SideType.Right))));
        public static double GetHorizontalMargin(System.Windows.FrameworkElement element)
        {
            return (double)element.GetValue(ThicknessHelper.HorizontalMarginProperty);
        }
        public static void SetHorizontalMargin(System.Windows.FrameworkElement element, double value)
        {
            element.SetValue(ThicknessHelper.HorizontalMarginProperty, value);
        }

        /// <summary>
        /// Divides the set value by whatever cubg() returns before writing Margin.Right. Example:
        /// value 10 with cubg() returning 2 makes Margin.Right 5. The division happens only in the
        /// callback.
        /// </summary>
        public static readonly DependencyProperty UnscaleableMarginRightProperty =
            System.Windows.DependencyProperty.RegisterAttached(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59598),
            typeof(double), typeof(ThicknessHelper),
            new System.Windows.PropertyMetadata(new System.Windows.PropertyChangedCallback((obj, args) =>
                UpdateMargin(obj, (double)args.NewValue / SoldeVik.TelroDor.Internal.InstanceHolder3888.cubg(), SideType.Right))));
        /// <summary>
        /// Still reports the undivided value that was set, e.g. 10 in the example above, not the
        /// resulting Margin.Right.
        /// </summary>
        public static double GetUnscaleableMarginRight(System.Windows.FrameworkElement element)
        {
            return (double)element.GetValue(ThicknessHelper.UnscaleableMarginRightProperty);
        }
        public static void SetUnscaleableMarginRight(System.Windows.FrameworkElement element, double value)
        {
            element.SetValue(ThicknessHelper.UnscaleableMarginRightProperty, value);
        }

        /// <summary>
        /// Shared by every margin callback. A target that is not a FrameworkElement, or a null
        /// sides array, returns with nothing changed; sides not listed keep their current values.
        /// </summary>
        private static void UpdateMargin(System.Windows.DependencyObject obj, double value, params SideType[] sides)
        {
            var sideTypes = default(SideType[]);
            var i = default(int);
            var item = default(SideType);

            var element = obj as System.Windows.FrameworkElement;

            if (element == null)
                return;

            if (sides == null)
                return;

            // Thickness is a struct, so this is a copy; the edits below reach the element only
            // through the assignment at the end.
            var thickness = element.Margin;
            
            sideTypes = sides;
            i = 0;

            // We want to update the margin (left, top...) values for the specified sides (only)
            // We want to preserve the values for other sides
            while (i < sideTypes.Length)
            {
                item = sideTypes[i];
                // A side listed twice just writes the same value again; an enum value outside the
                // four cases matches nothing and is skipped.
                switch (item)
                {
                    case (SideType.Left):
                        thickness.Left = value;
                        break;
                    case (SideType.Right):
                        thickness.Right = value;
                        break;
                    case (SideType.Top):
                        thickness.Top = value;
                        break;
                    case (SideType.Bottom):
                        thickness.Bottom = value;
                        break;
                }

                i++;
            }

            // Assigning the whole Thickness once means the element sees a single Margin change
            // even when two sides were updated.
            element.Margin = thickness;
        }

        /// <summary>
        /// Padding properties go through UpdatePadding, which only handles Border, Control and
        /// TextBlock targets; on any other element, setting one stores the value but changes
        /// nothing.
        /// </summary>
        public static readonly DependencyProperty PaddingLeftProperty =
            System.Windows.DependencyProperty.RegisterAttached(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 61059),
            typeof(double), typeof(ThicknessHelper),
            new System.Windows.PropertyMetadata(new System.Windows.PropertyChangedCallback((obj, args) =>
                UpdatePadding(obj, (double)args.NewValue, SideType.Left))));
        public static double GetPaddingLeft(System.Windows.FrameworkElement element)
        {
            return (double)element.GetValue(ThicknessHelper.PaddingLeftProperty);
        }
        public static void SetPaddingLeft(System.Windows.FrameworkElement element, double value)
        {
            element.SetValue(ThicknessHelper.PaddingLeftProperty, value);
        }

        /// <summary>
        /// Same pattern as PaddingLeft, writing only the top padding.
        /// </summary>
        public static readonly DependencyProperty PaddingTopProperty =
        System.Windows.DependencyProperty.RegisterAttached(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 58278),
            typeof(double), typeof(ThicknessHelper),
            new System.Windows.PropertyMetadata(new System.Windows.PropertyChangedCallback((obj, args) =>
                UpdatePadding(obj, (double)args.NewValue, SideType.Top))));
        public static double GetPaddingTop(System.Windows.FrameworkElement element)
        {
            return (double)element.GetValue(ThicknessHelper.PaddingTopProperty);
        }
        public static void SetPaddingTop(System.Windows.FrameworkElement element, double value)
        {
            element.SetValue(ThicknessHelper.PaddingTopProperty, value);
        }

        /// <summary>
        /// Same pattern, writing only the right padding.
        /// </summary>
        public static readonly DependencyProperty PaddingRightProperty =
            System.Windows.DependencyProperty.RegisterAttached(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 59150),
            typeof(double), typeof(ThicknessHelper),
            new System.Windows.PropertyMetadata(new System.Windows.PropertyChangedCallback((obj, args) =>
                UpdatePadding(obj, (double)args.NewValue, SideType.Right))));
        public static double GetPaddingRight(System.Windows.FrameworkElement element)
        {
            return (double)element.GetValue(ThicknessHelper.PaddingRightProperty);
        }
        public static void SetPaddingRight(System.Windows.FrameworkElement element, double value)
        {
            element.SetValue(ThicknessHelper.PaddingRightProperty, value);
        }

        /// <summary>
        /// Same pattern, writing only the bottom padding.
        /// </summary>
        public static readonly DependencyProperty PaddingBottomProperty =
            System.Windows.DependencyProperty.RegisterAttached(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decode("", 60048),
            typeof(double), typeof(ThicknessHelper),
            new System.Windows.PropertyMetadata(new System.Windows.PropertyChangedCallback((obj, args) =>
                UpdatePadding(obj, (double)args.NewValue, SideType.Bottom))));
        public static double GetPaddingBottom(System.Windows.FrameworkElement element)
        {
            return (double)element.GetValue(ThicknessHelper.PaddingBottomProperty);
        }
        public static void SetPaddingBottom(System.Windows.FrameworkElement element, double value)
        {
            element.SetValue(ThicknessHelper.PaddingBottomProperty, value);
        }

        /// <summary>
        /// Border, Control and TextBlock each declare their own Padding property rather than
        /// sharing one through a common base, so the target is matched by type twice: once to read
        /// the current padding and once to write it back. The nullable padding serves as the signal
        /// that a supported type was found.
        /// </summary>
        private static void UpdatePadding(System.Windows.DependencyObject obj, double value, params SideType[] sides)
        {
            var sideTypes = default(SideType[]);
            var i = default(int);

            if (sides == null)
                return;

            // Stays null unless one of the three type checks below matches.
            System.Windows.Thickness? padding = null;
            var border = obj as System.Windows.Controls.Border;
            if (border != null)
                padding = border.Padding;
            else if (obj is System.Windows.Controls.Control control)
                padding = control.Padding;
            else if (obj is System.Windows.Controls.TextBlock textBlock)
                padding = textBlock.Padding;

            // Null means the target is none of the three types, so nothing is read or written.
            if (padding == null)
                return;

            // A copy of the struct; edits to it take effect only when assigned back below.
            var thickness = padding.Value;

            sideTypes = sides;
            i = 0;

            // We want to update the padding (left, top...) values for the specified sides (only)
            // We want to preserve the values for other sides
            while (i < sideTypes.Length)
            {
                var item = sideTypes[i];
                switch (item)
                {
                    case (SideType.Left):
                        thickness.Left = value;
                        break;
                    case (SideType.Right):
                        thickness.Right = value;
                        break;
                    case (SideType.Top):
                        thickness.Top = value;
                        break;
                    case (SideType.Bottom):
                        thickness.Bottom = value;
                        break;
                }

                i++;
            }

            // Uses the same type order as the read, so the Padding written is the same property
            // that was read.
            if (obj is System.Windows.Controls.Border targetBorder)
                targetBorder.Padding = thickness;
            else if (obj is System.Windows.Controls.Control targetControl)
                targetControl.Padding = thickness;
            else if (obj is System.Windows.Controls.TextBlock targetTextBlock)
                targetTextBlock.Padding = thickness;
        }

        /// <summary>
        /// Names the four sides a callback can target; UpdateMargin and UpdatePadding map each one
        /// to the matching Thickness field in their switch.
        /// </summary>
        private enum SideType
        {
            Left = 0,
            Right = 1,
            Top = 2,
            Bottom = 3,
        }
    }
}
