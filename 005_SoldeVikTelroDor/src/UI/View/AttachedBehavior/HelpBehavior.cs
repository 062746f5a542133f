/*
 * Hooks the standard Help command (F1 by default) to the element through a CommandBinding added on
 * attach and removed on detach. The binding enables the command only while the element's
 * DataContext implements IHelp, and executing it calls ShowHelp. The DataContext is checked on
 * every query and execution, so a changed context takes effect without re-attaching.
 */
using System.Windows;
using System.Windows.Input;
using SoldeVik.TelroDor.UI.Common.Options;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior;

public class HelpBehavior : BaseElementBehavior<FrameworkElement>
{
    private CommandBinding _commandBinding;

    protected override void OnCustomAttach()
    {
        if (this.AssociatedObject is null)
        {
            return;
        }
        this._commandBinding = new CommandBinding(ApplicationCommands.Help, ExecutedHandler, CanExecuteHandler);
        this.AssociatedObject.CommandBindings.Add(this._commandBinding);
    }

    protected override void OnCustomDetach()
    {
        if (this.AssociatedObject is null)
        {
            return;
        }
        this.AssociatedObject.CommandBindings.Remove(this._commandBinding);
    }

    private void CanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = this.AssociatedObject!.DataContext is IHelp;
    }

    private void ExecutedHandler(object sender, ExecutedRoutedEventArgs e)
    {
        if (this.AssociatedObject!.DataContext is not IHelp { } help ) { return; }
        help.ShowHelp();
    }
}
