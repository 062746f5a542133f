/*
 * Wraps an ICommandDescriptor as a menu item by handing it unchanged to the ItemViewModel base
 * constructor.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator.Items;

public class CommandMenuItemViewModel : ItemViewModel
{
    public CommandMenuItemViewModel(ICommandDescriptor item) : base(item) { }
}
