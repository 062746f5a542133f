/*
 * Hosts a tool's parameter pages beside a left table of contents and ties the tool's view model to
 * the lifetime of the MetroWindow that contains it. On Loaded it finds that window and subscribes
 * a one-shot Closed handler that disposes the view model and records open time. If there is no
 * such window, it queues disposal straight away. Changes to DataContext move the RequestClose
 * subscription so the view model can close the window. Clicks or Space in the contents list scroll
 * the page list by summing the heights of earlier visible pages. That scroll uses the _scroller
 * set in Loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Threading.Tasks;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace SoldeVik.TelroDor.UI.View
{
  public partial class XtWizard : UserControl
  {
    /// <summary>
    /// The ScrollViewer named ItemsHost inside the ListOfParams template; it stays null until
    /// Loaded runs.
    /// </summary>
    private ScrollViewer _scroller;

    public XtWizard()
    {
      InitializeComponent();
      Loaded += XtWizard_Loaded;
      DataContextChanged += XtWizard_DataContextChanged;
    }

    public void LoadResources(string toolName)
    {
      var resourceDictionary = new ResourceDictionary();
      // For example, toolName "Merge" loads MergeTemplate.xaml from the DataTemplates folder. Each
      // call appends another merged dictionary, even for a name already loaded.
      resourceDictionary.Source = new Uri($"/TelroDor;component/Core_Newtonsoft/UI/DataTemplates/{toolName}Template.xaml", UriKind.RelativeOrAbsolute);
      Resources.MergedDictionaries.Add(resourceDictionary);
    }

    /// <summary>
    /// A null DataContext yields null, but a DataContext of any other type throws
    /// InvalidCastException.
    /// </summary>
    private ToolViewModel ToolViewModel => (ToolViewModel)DataContext;

    private MetroWindow ParentWindow
    {
      get
      {
        // GetWindow can return a non-Metro window or null, so the fallback walks up the visual
        // tree until it finds a MetroWindow or reaches the root.
        MetroWindow window = Window.GetWindow(this) as MetroWindow;
        if (window != null)
          return window;

        DependencyObject parent = VisualTreeHelper.GetParent(this);
        while (parent != null && !(parent is MetroWindow))
          parent = VisualTreeHelper.GetParent(parent);
        return parent as MetroWindow;
      }
    }

    public void HideLeftPanel()
    {
      Toc.Visibility = Visibility.Hidden;
    }

    public void ShowLeftPanel()
    {
      Toc.Visibility = Visibility.Visible;
    }

    private async void XtWizard_Loaded(object sender, RoutedEventArgs e)
    {
      var viewModel = this.ToolViewModel;
      var tool = viewModel.GetTool();

      MetroWindow parentWindow = this.ParentWindow;
      if (parentWindow == null)
      {
        // With no hosting window, disposal is queued at ContextIdle so it runs after pending
        // layout and rendering work.
        await Dispatcher.BeginInvoke(new Action<ToolViewModel>(x =>
        {
          if (x != null)
            x.Dispose();
        }), DispatcherPriority.ContextIdle, viewModel);
      }
      else
      {
        EventHandler onClosed = null;
        // The handler removes itself first, so it runs at most once per window.
        onClosed = async (sender1, args) =>
        {
          ((Window)sender1).Closed -= onClosed;
          // After ConfigureAwait(false) the code may resume off the UI thread, which is why the
          // later work goes through the Dispatcher.
          await Task.Delay(300).ConfigureAwait(false);
          // Awaiting the operation's Task makes the statistics update below run only after
          // disposal has finished.
          await Dispatcher.BeginInvoke(new Action<ToolViewModel>(x =>
          {
            if (x != null)
              x.Dispose();
          }), DispatcherPriority.ContextIdle, viewModel).Task;

          if (tool != null)
            await Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() => StatisticsManager.EndSetElapsedTimeValue(tool.Name, StatisticsPropertyType.OpenTime)));
        };
        parentWindow.Closed += onClosed;
      }

      // FindName needs the applied template, which is available once the control has loaded.
      this._scroller = (ScrollViewer)this.ListOfParams.Template.FindName("ItemsHost", this.ListOfParams);

      // Focus is queued at Input priority so it runs after the pending layout passes.
      await Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => this.runToolCommand.Focus()));

      if (tool != null)
        StatisticsManager.IncreaseValue(tool.Name, StatisticsPropertyType.Open);
    }

    void XtWizard_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // Detaching the old view model stops it from closing a window it no longer drives.
      var viewModel = e.OldValue as ToolViewModel;
      if (viewModel != null)
        viewModel.RequestClose -= OnRequestClose;

      viewModel = e.NewValue as ToolViewModel;
      if (viewModel != null)
        viewModel.RequestClose += OnRequestClose;
    }

    private void OnRequestClose(object sender, EventArgs args)
    {
      ParentWindow.Close();
    }

    private void CollectionViewSource_Filter(object sender, FilterEventArgs e)
    {
      // Pages whose Visible is false are hidden from the contents list.
      e.Accepted = ((ParameterPageViewModel)e.Item).Visible;
    }

    private void ScrollIntoPage(ListBox listBox, DependencyObject originalSource)
    {
      try
      {
        // Clicks that land outside any ListBoxItem, or on an item that is not a page, do nothing.
        ParameterPageViewModel selectedPage = (listBox.ContainerFromElement(originalSource) as ListBoxItem)?.DataContext as ParameterPageViewModel;
        if (selectedPage == null)
          return;

        Dispatcher.BeginInvoke(new Action(() =>
        {
          // Worked example: if visible pages A (height 120) and B (height 80) come before the
          // selected page C, scrollTop becomes 200. Pages without a generated container add
          // nothing.
          double scrollTop = 0d;
          IEnumerable<ParameterPageViewModel> pages = ToolViewModel.Pages.Where(x => x.Visible);
          foreach (ParameterPageViewModel item in pages)
          {
            if (item == selectedPage)
              break;
            FrameworkElement tab = ListOfParams.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
            if (tab != null)
              scrollTop += tab.ActualHeight;
          }

          // The scroll runs only when a contents item is selected. Its callback then focuses the
          // header of the selected page, if that header can take focus.
          if (PageList.SelectedIndex >= 0)
            _scroller.PerformVerticalOffsetChange(scrollTop, () =>
            {
              FrameworkElement tab = ListOfParams.ItemContainerGenerator.ContainerFromItem(selectedPage) as FrameworkElement;
              if (tab == null)
                return;
              HeaderedContentControl header = tab.FindChildByType<HeaderedContentControl>();
              if (header != null && header.Focusable)
                header.Focus();
            });
        }));
      }
      catch { }
    }

    #region PageList (left TOC) moused event handling

    private void pageList_PreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
      // Buttons other than left and right are ignored.
      if (e.ChangedButton != MouseButton.Left && e.ChangedButton != MouseButton.Right)
        return;

      ScrollIntoPage(sender as ListBox, e.OriginalSource as DependencyObject);
    }

    private void pageList_PreviewKeyUp(object sender, KeyEventArgs e)
    {
      // Only the Space key triggers scrolling from the keyboard.
      if (e.Key != System.Windows.Input.Key.Space)
        return;

      ScrollIntoPage(sender as ListBox, e.OriginalSource as DependencyObject);
    }

    private void pageGrid_GotFocus(object sender, RoutedEventArgs e)
    {
      try
      {
        if (!(sender is Grid grid))
          return;

        // The descendant MetroContentControl carries the page view model as its DataContext.
        MetroContentControl parentGrid = grid.FindChildByType<MetroContentControl>();
        if (parentGrid == null)
          return;
        
        var viewModel = this.ToolViewModel;
        if (viewModel == null)
          return;

        ParameterPageViewModel page = parentGrid.DataContext as ParameterPageViewModel;
        if (page == null)
          return;

        // Focus moving into a page grid makes that page the view model's current page.
        viewModel.CurrentPage = page;
      }
      catch { }
    }

    #endregion
  }
}
