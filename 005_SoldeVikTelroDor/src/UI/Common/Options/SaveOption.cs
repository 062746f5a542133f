/*
 * Exposes a save action for one ISaver as an option. The lazily cached command awaits the save.
 * Its CanExecute asks SaveAvailability whether that saver can save. Save failures are logged and
 * shown as an accented error dialog through the MahApps DialogCoordinator.
 */
using System;
using System.Windows.Input;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.UI.Common.Options
{
    internal sealed class SaveOption : IOption
    {
        private readonly ISaver _saver;
        /// <summary>
        /// Created on first read of Command and reused afterwards.
        /// </summary>
        private System.Windows.Input.ICommand _command;

        public SaveOption(ISaver saver)
        {
            _saver = saver;
        }

        public string Name
        {
            get { return SoldeVik.TelroDor.Internal.SaveOptionText.GetText(); }
        }

        public string Description
        {
            get { return SoldeVik.TelroDor.Internal.SaveOptionText.GetText(); }
        }

        public System.Windows.Input.ICommand Command
        {
            get
            {
                // The try/catch sits inside the async lambda so that exceptions from the awaited
                // save are handled here rather than escaping the command.
                return _command ?? (_command = SoldeVik.TelroDor.Internal.RelayCommandFactory.Create(async _ =>
                {
                    try
                    {
                        await SoldeVik.TelroDor.Internal.SaveExecution.SaveAsync(_saver);
                    }
                    catch (Exception e)
                    {
                        SoldeVik.TelroDor.Internal.SingletonHolder0275.LogException(e);

                        string title = SoldeVik.TelroDor.Internal.InstanceHolder01211.GetErrorTitle();
                        var message = SoldeVik.TelroDor.Internal.StaticInstanceHolder034.GetErrorMessage(e);
                        SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs.MetroDialogSettings dialogSettings = SoldeVik.TelroDor.Internal.InstanceHolder4679.CreateDialogSettings();
                        SoldeVik.TelroDor.Internal.InstanceHolder4688.SetColorScheme(dialogSettings, MetroDialogColorScheme.Accented);
                        // The dialog style from InstanceHolder4698 is applied on top of the
                        // accented color scheme set just above.
                        SoldeVik.TelroDor.Internal.InstanceHolder4708.SetDialogStyle(dialogSettings, SoldeVik.TelroDor.Internal.InstanceHolder4698.GetDialogStyle());
                        // The saver is passed along with DialogCoordinator.Instance, and the null
                        // argument fills the slot between the message and the settings.
                        await SoldeVik.TelroDor.Internal.InstanceHolder4984.ShowErrorAsync(DialogCoordinator.Instance, _saver, title, message, null, dialogSettings);
                    }
                }, _ => SoldeVik.TelroDor.Internal.SaveAvailability.CanSave(_saver)));
            }
        }
    }
}
