/*
 * Code-behind for a window whose data context is a PromotionVM. On load it initializes that view
 * model and takes focus. The close command disposes the view model, clears the data context, then
 * closes the window. When the card image changes, it compares the previous and current card values
 * to pick fade storyboards for the two image elements.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Promotion
{
  /// <summary>
  /// Interaction logic for PromotionWindow.xaml
  /// </summary>
  internal sealed partial class PromotionWindow : Window
  {
    public PromotionWindow()
    {
      InitializeComponent();
      Loaded += OnWindowLoaded;
      MouseLeftButtonDown += OnWindowMouseLeftButtonDown;
    }

    /// <summary>
    /// Clicking anywhere in the window re-activates it.
    /// </summary>
    private void OnWindowMouseLeftButtonDown(object sender, MouseButtonEventArgs e) => Activate();

    private void OnWindowLoaded(object sender, RoutedEventArgs e)
    {
      // A data context that is null or not a PromotionVM skips Initialize, focus and activation.
      PromotionVM dataContext = DataContext as PromotionVM;
      if (dataContext == null)
        return;
      dataContext.Initialize();
      Focus();
      Activate();
    }

    private void executed_Close(object sender, ExecutedRoutedEventArgs args)
    {
      // An already-handled close event is ignored, so the dispose and close steps run only once.
      if (args.Handled)
        return;
      args.Handled = true;
      CommandManager.InvalidateRequerySuggested();
      PromotionVM dataContext = DataContext as PromotionVM;
      if (dataContext != null)
        dataContext.Dispose();
      // The view model is disposed before DataContext is cleared and the window closes.
      DataContext = null;
      Close();
    }

    private void canexecute_CloseYes(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
      e.Handled = true;
    }

    private void OnCardImage_Changed(object sender, DependencyPropertyChangedEventArgs e)
    {
      PromotionVM dataContext = DataContext as PromotionVM;
      if (dataContext == null)
        return;
      // For example, previous 1 and current 2 play the fade-out pair, 2 and 1 play the fade-in
      // pair, and equal values play nothing.
      if (dataContext.PreviousCard < dataContext.CurrentCard)
      {
        Storyboard fadeOutPrev = Resources["FadeOutPrev"] as Storyboard;
        Storyboard fadeOut = Resources["FadeOut"] as Storyboard;
        if (fadeOutPrev != null)
          fadeOutPrev.Clone().Begin(prevImage);
        if (fadeOut != null)
          fadeOut.Clone().Begin(cardImage);
      }
      if (dataContext.PreviousCard > dataContext.CurrentCard)
      {
        Storyboard fadeInPrev = Resources["FadeInPrev"] as Storyboard;
        Storyboard fadeIn = Resources["FadeIn"] as Storyboard;
        if (fadeInPrev != null)
          fadeInPrev.Clone().Begin(prevImage);
        if (fadeIn != null)
          fadeIn.Clone().Begin(cardImage);
      }
    }
  }
}
