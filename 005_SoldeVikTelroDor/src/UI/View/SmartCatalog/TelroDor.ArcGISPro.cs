/*
 * Three windows and the pieces behind an editable name column in a data grid. MapViewWindow shows
 * an overlay while content is being prepared: SetContent makes the overlay visible, hides the
 * content control and assigns the new element, then Update swaps the two visibilities back, so
 * callers must call Update after SetContent. NewPathDialog reads a path from its text box and
 * reports success only when the text is kept. NameEditingTemplateSelector picks a read-only
 * template for parent items and an editable template for other items from its EditingTemplates
 * list, and NameColumn hands the editing text box to a helper whenever a cell enters edit mode.
 */
namespace SoldeVik.TelroDor.UI.View.SmartCatalog
{
  public partial class MapViewWindow : SoldeVik.TelroDor.MahApps.Metro.Controls.MetroWindow
  {
    public MapViewWindow() => SoldeVik.TelroDor.Internal.SingletonHolder43310.dmnp(this);
    private void CloseWindowCommand_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
    {
      SoldeVik.TelroDor.Internal.InstanceHolder2777.cses(e, true);
      // Only when this check holds is false passed as the window's result, and it is passed before
      // the call on the next line.
      if (SoldeVik.TelroDor.Internal.SingletonHolder4699.dlbr())
        SoldeVik.TelroDor.Internal.SingletonHolder4709.dlbt(this, new bool?(false));
      SoldeVik.TelroDor.Internal.InstanceHolder4539.dewl(this);
    }
    private void CloseWindowCommand_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
    {
      // GetCurrentDialogAsync returns a task, and dmet turns it into the dialog it passes on, or
      // null.
      SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs.BaseMetroDialog baseMetroDialog = SoldeVik.TelroDor.Internal.SingletonHolder31811.dmet(SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs.DialogManager.GetCurrentDialogAsync<SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs.BaseMetroDialog>((SoldeVik.TelroDor.MahApps.Metro.Controls.MetroWindow) this));
      // Closing is allowed when no dialog is current, or when the helper's check on the current
      // dialog is false.
      SoldeVik.TelroDor.Internal.InstanceHolder2827.csfc(e, baseMetroDialog == null || !SoldeVik.TelroDor.Internal.InstanceHolder4778.deyh(baseMetroDialog));
      SoldeVik.TelroDor.Internal.InstanceHolder2777.cses(e, true);
    }
    public void SetContent(System.Windows.FrameworkElement element)
    {
      // SetContent and Update change the same two controls in opposite ways, and only SetContent
      // changes the content.
      SoldeVik.TelroDor.Internal.SingletonHolder11111.dlob(this.AwaiterOverlay, System.Windows.Visibility.Visible);
      SoldeVik.TelroDor.Internal.SingletonHolder11111.dlob(this.ContentControl, System.Windows.Visibility.Hidden);
      SoldeVik.TelroDor.Internal.Slot476.cpsq(this.ContentControl, element);
    }
    public void Update()
    {
      SoldeVik.TelroDor.Internal.SingletonHolder11111.dlob(this.AwaiterOverlay, System.Windows.Visibility.Hidden);
      SoldeVik.TelroDor.Internal.SingletonHolder11111.dlob(this.ContentControl, System.Windows.Visibility.Visible);
    }
  }
  public partial class NewPathDialog : SoldeVik.TelroDor.MahApps.Metro.Controls.MetroWindow
  {
    public NewPathDialog()
    {
      SoldeVik.TelroDor.Internal.SingletonHolder0358.diei(this, SoldeVik.TelroDor.Internal.SingletonHolder0348.dieg(SoldeVik.TelroDor.Internal.SingletonHolder0338.diee(SoldeVik.TelroDor.Internal.SingletonHolder3335.cofm())));
      SoldeVik.TelroDor.Internal.SingletonHolder43410.dmnr(this);
    }
    private void MetroWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
      // The window's dispatcher is taken here so the focus work on PathTextBox can be queued
      // through it rather than run inside the Loaded handler.
      var dispatcher = SoldeVik.TelroDor.Internal.SingletonHolder1049.dijq(this);
      System.Action fn = new System.Action(() =>
      {
        SoldeVik.TelroDor.Internal.CellFocusSetter.dgrr(PathTextBox);
        SoldeVik.TelroDor.Internal.SingletonHolder2459.diur(PathTextBox);
      });
      // The lambda and this Input priority go together to the helper on the next line.
      System.Windows.Threading.DispatcherPriority priority = System.Windows.Threading.DispatcherPriority.Input;
      SoldeVik.TelroDor.Internal.SingletonHolder1059.dijs(dispatcher, priority, fn);
    }
    private void OkButton_Click(object sender, System.Windows.RoutedEventArgs e)
    {
      string str = SoldeVik.TelroDor.Internal.SingletonHolder4268.djit(this.PathTextBox);
      // When this check on the entered text holds, str becomes null, so the result passed below is
      // false.
      if (SoldeVik.TelroDor.Internal.Slot260.cpca(str))
        str = (string) null;
      // true is passed only when text was kept. The result is passed before the call on the next
      // line, as in MapViewWindow.
      SoldeVik.TelroDor.Internal.SingletonHolder4709.dlbt(this, new bool?(str != null));
      SoldeVik.TelroDor.Internal.InstanceHolder4539.dewl(this);
    }
    private void CloseWindowCommand_Executed(
      object sender,
      System.Windows.Input.ExecutedRoutedEventArgs e)
    {
      SoldeVik.TelroDor.Internal.InstanceHolder2777.cses(e, true);
      // Unlike OkButton_Click, this passes no result before that call.
      SoldeVik.TelroDor.Internal.InstanceHolder4539.dewl(this);
    }
    private void CloseWindowCommand_CanExecute(
      object sender,
      System.Windows.Input.CanExecuteRoutedEventArgs e)
    {
      // Closing this dialog is always allowed.
      SoldeVik.TelroDor.Internal.InstanceHolder2827.csfc(e, true);
      SoldeVik.TelroDor.Internal.InstanceHolder2777.cses(e, true);
    }
  }
  public class NameColumn : System.Windows.Controls.DataGridTemplateColumn
  {
    protected override object PrepareCellForEdit(
      System.Windows.FrameworkElement editingElement,
      System.Windows.RoutedEventArgs editingEventArgs)
    {
      // For anything other than a ContentPresenter, the as cast gives null, and FindChildByType
      // receives that null.
      System.Windows.Controls.TextBox textBox = SoldeVik.TelroDor.UI.Common.UIUtilities.FindChildByType<System.Windows.Controls.TextBox>(editingElement as System.Windows.Controls.ContentPresenter);
      if (textBox == null)
        return (object) null;
      SoldeVik.TelroDor.Internal.SingletonHolder2459.diur(textBox);
      // Both paths return null.
      return (object) null;
    }
  }
  /// <summary>
  /// Pairs a NameEditingType with the DataTemplate used for it, as one entry of
  /// NameEditingTemplatesCollection.
  /// </summary>
  internal sealed class NameEditingTemplate
  {
    public NameEditingType TemplateType { get; set; }
    public System.Windows.DataTemplate DataTemplate { get; set; }
  }
  internal sealed class NameEditingTemplatesCollection : System.Collections.Generic.List<NameEditingTemplate>
  {
  }
  internal sealed class NameEditingTemplateSelector : System.Windows.Controls.DataTemplateSelector
  {
    public NameEditingTemplatesCollection EditingTemplates { get; set; }
    public override System.Windows.DataTemplate SelectTemplate(
      object item,
      System.Windows.DependencyObject container)
    {
      // The matcher's targetTemplate is set below, before its method is used as the FirstOrDefault
      // predicate.
      NameEditingTemplateSelector.TargetTemplateMatcher matcher = SoldeVik.TelroDor.Internal.SingletonHolder43510.dmnt();
      SoldeVik.TelroDor.UI.ViewModels.SmartCatalog.ItemViewModel itemViewModel = item as SoldeVik.TelroDor.UI.ViewModels.SmartCatalog.ItemViewModel;
      // When item is not an ItemViewModel, the view model is reached from container through three
      // helper steps, typed as ContentPresenter, ContentPresenter and DataGridCell. A result of
      // another type also leaves null.
      if (itemViewModel == null)
        itemViewModel = SoldeVik.TelroDor.Internal.StaticHolder289.cwtw((System.Windows.Controls.DataGridCell) (object) SoldeVik.TelroDor.Internal.StaticHolder288.cwtu((System.Windows.Controls.ContentPresenter) (object) SoldeVik.TelroDor.Internal.StaticHolder287.cwts((System.Windows.Controls.ContentPresenter) (object) container))) as SoldeVik.TelroDor.UI.ViewModels.SmartCatalog.ItemViewModel;
      // With no view model or no template list, the fallback call on this, item and container
      // decides.
      if (itemViewModel == null || SoldeVik.TelroDor.Internal.SingletonHolder43610.dmnv(this) == null)
        return SoldeVik.TelroDor.Internal.StaticHolder291.cwua(this, item, container);
      matcher.targetTemplate = SoldeVik.TelroDor.UI.View.SmartCatalog.NameEditingType.Editable;
      // ParentItemViewModel entries get ReadOnly. Every other ItemViewModel gets Editable.
      if (itemViewModel is SoldeVik.TelroDor.UI.ViewModels.SmartCatalog.ParentItemViewModel)
        matcher.targetTemplate = SoldeVik.TelroDor.UI.View.SmartCatalog.NameEditingType.ReadOnly;
      // The first entry in list order with the wanted type wins, and later duplicates are ignored.
      // No match gives null and leads to the fallback.
      NameEditingTemplate template = System.Linq.Enumerable.FirstOrDefault<NameEditingTemplate>((System.Collections.Generic.IEnumerable<NameEditingTemplate>) SoldeVik.TelroDor.Internal.SingletonHolder43610.dmnv(this), new System.Func<NameEditingTemplate, bool>(matcher.MatchesTargetTemplate));
      // A matching entry whose template is null also leads to the fallback below.
      if (template != null && SoldeVik.TelroDor.Internal.SingletonHolder43710.dmnx(template) != null)
        return SoldeVik.TelroDor.Internal.SingletonHolder43710.dmnx(template);
      return SoldeVik.TelroDor.Internal.StaticHolder291.cwua(this, item, container);
    }
    internal sealed class TargetTemplateMatcher
    {
      public NameEditingType targetTemplate;
      internal bool MatchesTargetTemplate(NameEditingTemplate t) => SoldeVik.TelroDor.Internal.SingletonHolder43810.dmnz(t) == this.targetTemplate;
    }
  }
}
