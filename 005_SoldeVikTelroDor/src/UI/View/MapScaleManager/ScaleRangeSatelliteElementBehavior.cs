/*
 * Sizes and places an element on a Canvas so that it spans the horizontal gap between the two
 * thumbs of a RangeSlider in the header of the enclosing TreeViewItem. On Loaded it walks the
 * visual tree to cache the tree item, its header border, the slider and the canvas. It also takes
 * the MapScaleManagerViewModel from the parent TreeView's DataContext and subscribes to both
 * slider value events. Each slider change, and each time the element becomes visible, recalculates
 * width, height, top and left. Detaching removes every subscription that was added.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.UI.View.AttachedBehavior;
using SoldeVik.TelroDor.UI.ViewModels.MapScaleManager;
using SoldeVik.TelroDor.Tools.ScaleManager;

namespace SoldeVik.TelroDor.UI.View.MapScaleManager
{
    public sealed class ScaleRangeSatelliteElementBehavior : BaseElementBehavior<FrameworkElement>
    {
        /// <summary>
        /// Filled in on Loaded. UpdateElement does nothing until the slider, tree item and header
        /// border are all set.
        /// </summary>
        private TreeViewItem _treeViewItem;
        private FrameworkElement _headerBorder;
        private RangeSlider _slider;
        private Canvas _canvas;

        private MapScaleManagerViewModel _viewModel;

        #region Events handlers

        private void OnAssociatedObjectLoaded(object sender, RoutedEventArgs e)
        {
            _treeViewItem = SoldeVik.TelroDor.MahApps.Metro.Controls.TreeHelper.TryFindParent<TreeViewItem>(AssociatedObject);

            var contentPresenter = SoldeVik.TelroDor.MahApps.Metro.Controls.TreeHelper
                .FindChild<ContentPresenter>(_treeViewItem, "PART_Header");

            if (contentPresenter is null)
            {
                // Without the header presenter the slider, canvas and border stay unset, so later
                // updates remain no-ops.
                return;
            }

            _slider = SoldeVik.TelroDor.MahApps.Metro.Controls.TreeHelper
                .FindChildren<RangeSlider>(contentPresenter, true)
                .FirstOrDefault();

            _slider.LowerValueChanged += OnSliderLowerValueChanged;
            _canvas = SoldeVik.TelroDor.MahApps.Metro.Controls.TreeHelper.TryFindParent<Canvas>(AssociatedObject);

            _headerBorder = SoldeVik.TelroDor.MahApps.Metro.Controls.TreeHelper.FindChildren<FrameworkElement>(_treeViewItem, true).FirstOrDefault(fe => fe.Name == "headerBorder");

            _slider.UpperValueChanged += OnSliderUpperValueChanged;

            var tv = SoldeVik.TelroDor.MahApps.Metro.Controls.TreeHelper.TryFindParent<TreeView>(AssociatedObject);

            // Stays null when the TreeView's DataContext is not a MapScaleManagerViewModel.
            _viewModel = tv?.DataContext as MapScaleManagerViewModel;
        }

        #endregion

        #region Overrides

        protected override void OnCustomAttach()
        {
            // Attaching only subscribes to events. The tree lookups wait for Loaded, because the
            // templated children are not in the visual tree before then.
            AssociatedObject.Loaded += OnAssociatedObjectLoaded;
            AssociatedObject.IsVisibleChanged += OnAssociatedObjectIsVisibleChanged;
        }

        private void OnAssociatedObjectIsVisibleChanged(
            object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the change to visible triggers a recalculation; hiding the element leaves its
            // size and position as they were.
            if (e.NewValue is true)
            {
                UpdateElement();
            }
        }

        protected override void OnCustomDetach()
        {
            // The slider may be unset if Loaded never ran or the header was not found.
            if (_slider is not null)
            {
                _slider.LowerValueChanged -= OnSliderLowerValueChanged;
                _slider.UpperValueChanged -= OnSliderUpperValueChanged;
            }
            AssociatedObject.IsVisibleChanged -= OnAssociatedObjectIsVisibleChanged;
            AssociatedObject.Loaded -= OnAssociatedObjectLoaded;
        }

        private void OnSliderUpperValueChanged(
            object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            UpdateElement();
        }

        private void OnSliderLowerValueChanged(
            object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            UpdateElement();
        }

        #endregion

        #region Private methods

        private void UpdateElement()
        {
            if (_slider is null || _treeViewItem is null || _headerBorder is null)
            {
                return;
            }

            var thumb = SoldeVik.TelroDor.MahApps.Metro.Controls.TreeHelper.FindChild<System.Windows.Controls.Primitives.Thumb>(_slider, "LowerThumb");

            var thumbUpper = SoldeVik.TelroDor.MahApps.Metro.Controls.TreeHelper.FindChild<System.Windows.Controls.Primitives.Thumb>(_slider, "UpperThumb");

            // Both thumb centres are translated into canvas coordinates, so that the size and
            // position measurements share the canvas origin.
            var lowerPoint = thumb.TranslatePoint(
                new Point(thumb.ActualWidth / 2.0, thumb.ActualHeight / 2.0),
                _canvas);

            var upperPoint = thumbUpper.TranslatePoint(
                new Point(thumbUpper.ActualWidth / 2.0, thumbUpper.ActualHeight / 2.0),
                _canvas);

            // The absolute difference keeps the width positive whichever thumb is further left.
            // For example, centres at X=40 and X=160 give a width of 120. The height is the part
            // of the tree item below its header border, and the top sits at the upper thumb's
            // centre Y.
            AssociatedObject.Width = Math.Abs(lowerPoint.X - upperPoint.X);
            AssociatedObject.Height = _treeViewItem.ActualHeight - _headerBorder.ActualHeight;
            Canvas.SetTop(AssociatedObject, upperPoint.Y);

            // The left edge depends on the scale direction. MaximumToMinimum starts at the lower
            // thumb and MinimumToMaximum at the upper one, so with the example above Left becomes
            // 40 or 160. Any other direction leaves Left unchanged.
            if (_viewModel.SelectedDirection == ScaleDirectionType.MaximumToMinimum)
            {
                Canvas.SetLeft(AssociatedObject, lowerPoint.X);
                return;
            }

            if (_viewModel.SelectedDirection == ScaleDirectionType.MinimumToMaximum)
            {
                Canvas.SetLeft(AssociatedObject, upperPoint.X);
            }
        }

        #endregion
    }
}
