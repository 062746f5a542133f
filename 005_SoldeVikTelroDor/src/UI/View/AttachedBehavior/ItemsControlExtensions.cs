/*
 * Animates a ScrollViewer's vertical offset to a target, and scrolls an ItemsControl to a given
 * item that way. AnimateScrollIntoObject works out the item's pixel offset and passes it to
 * AnimateScrollIntoView, which runs a one-second eased storyboard. All callers share one static
 * storyboard field, so starting a new scroll removes the one still running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
static public class ItemsControlExtensions
{
    #region Animated ScrollIntoView
    /// <summary>
    /// Set while a scroll animation runs and cleared in its Completed handler. It is shared by
    /// every ScrollViewer, so only one animation is tracked at a time.
    /// </summary>
    static Storyboard? _currentStoryboard = null;

    static public void AnimateScrollIntoView(this ScrollViewer scrollViewer, double toValue, Action endAnimationAction)
    {
        if (_currentStoryboard is not null)
            _currentStoryboard.Remove();

        var storyboard = new Storyboard();
        var timeline = storyboard.Children;

        // The target is clamped to one pixel below ScrollableHeight, so with toValue 500 and
        // ScrollableHeight 300 the animation ends at 299.
        var animation = new DoubleAnimation
        {
            To = Math.Min(toValue, scrollViewer.ScrollableHeight - 1.0),
            Duration = new Duration(TimeSpan.FromSeconds(1.0))
        };

        animation.EasingFunction = new QuarticEase { EasingMode = EasingMode.EaseInOut };

        timeline.Add(animation.SetTargetDependencyProperty(scrollViewer, ScrollViewerHelper.VerticalOffsetProperty));

        storyboard.Completed += (_, _) =>
        {
            _currentStoryboard = null;
            endAnimationAction?.Invoke();
        };
        storyboard.Begin();
        _currentStoryboard = storyboard;
    }

    static public void AnimateScrollIntoObject(this ItemsControl itemsControl, object obj)
    {
        if (itemsControl is not { })
        {
            throw new ArgumentNullException(nameof(itemsControl));
        }

        ScrollViewer? scrollViewer = itemsControl.FindChildren<ScrollViewer>(true)?.FirstOrDefault();
        if (scrollViewer is not { })
            return;

        var itemContainerGenerator = itemsControl.ItemContainerGenerator;
        if (itemContainerGenerator is not { })
            return;

        DependencyObject itemContainer = itemContainerGenerator.ContainerFromItem(obj);
        if (itemContainer is null)
            return;

        int itemIndex = itemContainerGenerator.IndexFromContainer(itemContainer);
        if (itemIndex < 0)
            return;

        // The offset is the summed ActualHeight of all containers before the item, so heights 20,
        // 30 and 25 ahead of index 3 give 75. Indices with no container give null, are dropped by
        // OfType and add nothing.
        IEnumerable<FrameworkElement> containers = Enumerable.Range(0, itemIndex)
                                                             .Select(index => itemContainerGenerator.ContainerFromIndex(index))
                                                             .OfType<FrameworkElement>();
        double offset = containers.Sum(c => c.ActualHeight);
        scrollViewer.AnimateScrollIntoView(offset, null);
    }
    #endregion Animated ScrollIntoView
}
}
