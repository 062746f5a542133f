/*
 * Attached properties that let a style choose which visibility switchers drive a tree element's
 * visibility. Setting either property calls VisibilityUtilities.SetVisibilityBinding with the new
 * switcher value. One property targets TreeViewItem elements through the visible-to-collapsed
 * converter. The other targets Border elements through the visible-to-hidden converter.
 */
#nullable disable
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View.IdentifyPro;

/// <summary>
/// Стили элемента дерева для отображения и действия с видимостью
/// </summary>
public static class TreeViewItemHelper
{
  /// <summary>
  /// Defaults to None; the callback runs only when the value changes, so assigning None to an
  /// element that still holds the default sets up no binding.
  /// </summary>
  public static readonly DependencyProperty VisibleToCollapsedSwitchersProperty =
    DependencyProperty.RegisterAttached("VisibleToCollapsedSwitchers", typeof (VisibilitySwitcherType),
      typeof (TreeViewItemHelper), new PropertyMetadata((object) VisibilitySwitcherType.None, (PropertyChangedCallback) ((obj, args) =>
    {
      VisibilityUtilities.SetVisibilityBinding<TreeViewItem>(obj, (VisibilitySwitcherType) args.NewValue, VisibilityUtilities.VisibleToCollapsedConverter);
    })));

  /// <summary>
  /// XAML uses this Get/Set pair to read and write the attached value from markup.
  /// </summary>
  public static VisibilitySwitcherType GetVisibleToCollapsedSwitchers(UIElement element)
  {
    return (VisibilitySwitcherType) element.GetValue(TreeViewItemHelper.VisibleToCollapsedSwitchersProperty);
  }

  public static void SetVisibleToCollapsedSwitchers(UIElement element, VisibilitySwitcherType value)
  {
    element.SetValue(TreeViewItemHelper.VisibleToCollapsedSwitchersProperty, (object) value);
  }

  /// <summary>
  /// Same pattern as above, but applied to Border elements with VisibleToHiddenConverter.
  /// </summary>
  public static readonly DependencyProperty VisibleToHiddenSwitchersProperty =
    DependencyProperty.RegisterAttached("VisibleToHiddenSwitchers", typeof (VisibilitySwitcherType),
      typeof (TreeViewItemHelper), new PropertyMetadata((object) VisibilitySwitcherType.None, (PropertyChangedCallback) ((obj, args) =>
    {
      VisibilityUtilities.SetVisibilityBinding<Border>(obj, (VisibilitySwitcherType) args.NewValue, VisibilityUtilities.VisibleToHiddenConverter);
    })));

  public static VisibilitySwitcherType GetVisibleToHiddenSwitchers(UIElement element)
  {
    return (VisibilitySwitcherType) element.GetValue(TreeViewItemHelper.VisibleToHiddenSwitchersProperty);
  }

  public static void SetVisibleToHiddenSwitchers(UIElement element, VisibilitySwitcherType value)
  {
    element.SetValue(TreeViewItemHelper.VisibleToHiddenSwitchersProperty, (object) value);
  }
}
