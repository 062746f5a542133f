/*
 * Scales a framework element or window by a shared UI coefficient and keeps its minimum size in
 * step with it. On attach it records the element's own MinWidth and MinHeight, subscribes to
 * XtThemeManager coefficient changes (and, for a window, to StateChanged), applies the scaled
 * minimums, then queues a Render-priority callback that adds a ScaleTransform to the layout
 * transform. For a window that transform is applied to the first FrameworkElement yielded by
 * DescendantsAndSelf(window, true). Later coefficient changes go through
 * XtThemeManager.ApplyScale, and unless the change type is Scale they also update the stored
 * transform and the minimums. Detaching removes both subscriptions.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    #region UIScaleBehavior

    public sealed class UIScaleBehavior : BaseElementBehavior<FrameworkElement>
    {
        #region Fields

        /// <summary>
        /// Created by the deferred attach callback and null until it runs, so a coefficient change
        /// arriving earlier only updates the minimum sizes.
        /// </summary>
        private ScaleTransform _scaleTransform;
        /// <summary>
        /// The element's unscaled MinWidth, read at attach; non-resizable windows are sized from it
        /// times the current coefficient.
        /// </summary>
        private double _width;
        private double _height;

        #endregion

        #region Constructor

        public UIScaleBehavior()
        {
            // In the designer the UIManager defaults are not read, so both minimums stay at 0.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                return;

            MinHeight = UIManager.WizardMinHeight;
            MinWidth = UIManager.WizardMinWidth;
        }

        #endregion

        #region Properties

        public double MinHeight { get; set; }
        public double MinWidth { get; set; }

        #endregion

        #region Overrides

        protected override void OnCustomAttach()
        {
            // Forces a layout pass before the base minimum size is read from the element.
            AssociatedObject.UpdateLayout();
            _width = AssociatedObject.MinWidth;
            _height = AssociatedObject.MinHeight;

            XtThemeManager.UICoefficientChanged += XtThemeManager_UICoefficientChanged;
            SetMinSize();
            if (AssociatedObject is Window window)
                 window.StateChanged += AssociatedWindow_StateChanged;

            // Runs later at Render priority, which is why AssociatedObject is read again and
            // checked for null inside the callback.
            AssociatedObject.Dispatcher.BeginInvoke(
                new Action(() =>
                             {
                                 var element = AssociatedObject;
                                 if (element == null)
                                     return;

                                 var scale = XtThemeManager.UiCoefficient;
                                 var scaleTransform = new ScaleTransform(scale, scale);

                                 if (element is Window)
                                     element = DescendantsAndSelf(element, true)?.OfType<FrameworkElement>().FirstOrDefault();

                                 // Stored so later coefficient changes can update ScaleX and
                                 // ScaleY in place instead of adding another transform.
                                 SetScaleTransform(element, _scaleTransform = scaleTransform);
                                 AssociatedObject.UpdateLayout();
                             }),
                DispatcherPriority.Render);
        }

        private void XtThemeManager_UICoefficientChanged(object sender, UICoefficientChangedArgs e)
        {
            if (e == null)
                return;
            var element = AssociatedObject;
            XtThemeManager.ApplyScale(element, e.ScaleType, e.Value);
            // A change of type Scale is handled entirely by ApplyScale, so the stored transform
            // and the minimum size are left as they were.
            if (e.ScaleType == UIScaleType.Scale)
                return;
            if (_scaleTransform != null)
                _scaleTransform.ScaleX = _scaleTransform.ScaleY = e.Value;
            // The new value is passed explicitly rather than read back from
            // XtThemeManager.UiCoefficient.
            SetMinSize(e.Value);
        }

        /// <summary>
        /// Reapplies the scaled minimum size whenever the window is maximized, minimized or
        /// restored.
        /// </summary>
        private void AssociatedWindow_StateChanged(object sender, EventArgs e)
        {
            SetMinSize();
        }

        /// <summary>
        /// An existing layout transform is kept by wrapping it with the new one in a
        /// TransformGroup, existing first; each call on an already grouped element nests one more
        /// group.
        /// </summary>
        private static void SetScaleTransform(FrameworkElement element, Transform transform)
        {
            if (element == null)
                return;
            var elementTransform = element.LayoutTransform;
            if (elementTransform != null)
            {
                var group1 = new TransformGroup();
                group1.Children.Add(elementTransform);
                group1.Children.Add(transform);

                element.LayoutTransform = group1;
            }
            else
                element.LayoutTransform = transform;
        }

        /// <summary>
        /// Minimums are the configured base values times the coefficient, e.g. MinWidth 800 at
        /// coefficient 1.25 gives 1000.
        /// </summary>
        private void SetMinSize(double? scale = null)
        {
            double minHeight = 0, minWidth;
            var coefficient = scale == null ? XtThemeManager.UiCoefficient : scale.Value;

            minWidth = this.MinWidth * coefficient;
            minHeight = this.MinHeight * coefficient;

            if (AssociatedObject is Window window)
            {
                if (window is XtWizardForm)
                {
                    if (!XtManager.IsStandaloneApp)
                    {
                        // For a wizard window outside a standalone app, the system caption height
                        // is taken off the scaled minimum height.
                        minHeight = minHeight - SystemParameters.CaptionHeight;
                    }
                    
                }
                window.SetMinSize(minHeight, minWidth);
                // A NoResize window cannot be enlarged by the user, so its size is set directly,
                // e.g. a base width of 400 at coefficient 1.5 becomes 600.
                if (window.ResizeMode == ResizeMode.NoResize)
                {
                    if (!double.IsNaN(_width))
                        window.Width = _width * coefficient;
                    if (!double.IsNaN(_height))
                        window.Height = _height * coefficient;
                }
            }
            else
            {
                // Non-window elements get the scaled minimums as plain properties.
                AssociatedObject.MinWidth = minWidth;
                AssociatedObject.MinHeight = minHeight;
            }
        }

        protected override void OnCustomDetach()
        {
            XtThemeManager.UICoefficientChanged -= XtThemeManager_UICoefficientChanged;
            if (AssociatedObject is Window window)
                window.StateChanged -= AssociatedWindow_StateChanged;
        }

        #endregion
    }

    #endregion
}
