/*
 * Defines the view model for a multiple-options dialog about the Excel editing tool, along with
 * the two commands it offers. The view model supplies the help id and information texts, and
 * builds its command list in its constructor. Each command takes the dialog as its parameter, sets
 * the tool's UseUI flag (false for deselect, true for select) and clears AskAboutUI. It then
 * closes the dialog on the dialog's dispatcher thread and logs any exception instead of rethrowing
 * it.
 */
using ArcGIS.Desktop.Framework;
using System;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.EditInExcel;
using SoldeVik.TelroDor.UI.View;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class EditInExcelUseUIViewModel : BaseMultipleOptionsViewModel
    {
        public EditInExcelUseUIViewModel()
        {
            // The array holds the deselect command first and the select command second, and each
            // command sets its own caption through Name.
            Commands = new CommandViewModel[] { new DeselectEditInExcelCommand(), new SelectEditInExcelCommand() };
        }

        /// <summary>
        /// The help id comes from the same tool instance expression that both commands use to
        /// change the tool's flags.
        /// </summary>
        public override int? HelpId => Slot044.GetHelpId(XtSingleton<EditInExcelTool>.Instance);

        public override string InformationHeader => SingletonHolder4755.GetText();

        public override string InformationText =>
            SingletonHolder4765.GetText() + "" + SingletonHolder4775.GetText() + "" + SingletonHolder4785.GetText();
    }
}

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DeselectEditInExcelCommand : UI.ViewModels.CommandViewModel
    {
        public DeselectEditInExcelCommand()
        {
            Name = SingletonHolder4625.GetText();
        }

        public override System.Windows.Input.ICommand CreateCommand()
        {
            Action<object> action = a =>
            {
                // The parameter must be the dialog, so any other value, including null, makes the
                // command do nothing.
                if (!(a is MultipleOptionsDialog view))
                    return;

                try
                {
                    var tool = XtSingleton<EditInExcelTool>.Instance;

                    // Both flags are set before the dialog closes, so the tool state is already
                    // updated by the time the window goes away.
                    tool.UseUI = false;
                    tool.AskAboutUI = false;

                    // CloseWindow works on WPF UI, so it has to run on the dialog's dispatcher
                    // thread. Invoke blocks until the call finishes there.
                    if (view.Dispatcher.CheckAccess())
                    {
                        view.CloseWindow(true);
                    }
                    else
                    {
                        view.Dispatcher.Invoke(new Action<bool>(view.CloseWindow), true);
                    }
                }
                catch (Exception ex)
                {
                    // Failures while setting flags or closing are only logged, so the command
                    // never passes an exception back to its caller.
                    SingletonHolder0275.LogException(ex);
                }
            };

            return new RelayCommand(action);
        }
    }

    internal sealed class SelectEditInExcelCommand : UI.ViewModels.CommandViewModel
    {
        public SelectEditInExcelCommand()
        {
            Name = SingletonHolder4705.GetText();
        }

        public override System.Windows.Input.ICommand CreateCommand()
        {
            Action<object> action = a =>
            {
                if (!(a is MultipleOptionsDialog view))
                    return;

                try
                {
                    var tool = XtSingleton<EditInExcelTool>.Instance;

                    // The flow matches the deselect command, except that UseUI becomes true.
                    tool.UseUI = true;
                    tool.AskAboutUI = false;

                    if (view.Dispatcher.CheckAccess())
                    {
                        view.CloseWindow(true);
                    }
                    else
                    {
                        view.Dispatcher.Invoke(new Action<bool>(view.CloseWindow), true);
                    }
                }
                catch (Exception ex)
                {
                    SingletonHolder0275.LogException(ex);
                }
            };

            return new RelayCommand(action);
        }
    }
}
