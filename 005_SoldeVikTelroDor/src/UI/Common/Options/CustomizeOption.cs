/*
 * Runs a customization dialog for one displayable component and reports any failure. The command
 * is created lazily on first read of Command. When it runs, it first records a statistics start
 * for the component if the component has a statistics name. It then builds a view model from the
 * customizers for BehaviorSettings and a customizer for the component, creates the dialog, sets
 * its data context and owner, and registers it. If any step throws, the exception is logged and
 * turned into a message. That message is shown either as an accented Metro dialog on the parent
 * window or as a plain message box.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.UI.Service.Customize;
using SoldeVik.TelroDor.UI.View;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
namespace SoldeVik.TelroDor.UI.Common.Options
{
    internal sealed class CustomizeOption : IOption
    {
        /// <summary>
        /// The component being customized, and also the source of the statistics name.
        /// </summary>
        private readonly SoldeVik.TelroDor.Internal.IDisplayable _component;
        /// <summary>
        /// The cached command; it stays null until Command is first read and is then reused on
        /// every later read.
        /// </summary>
        private System.Windows.Input.ICommand _command;

        public CustomizeOption(SoldeVik.TelroDor.Internal.IDisplayable component)
        {
            _component = component;
        }

        public string Name
        {
            get { return SoldeVik.TelroDor.Internal.CustomizeOptionText.GetText(); }
        }

        public string Description
        {
            get { return SoldeVik.TelroDor.Internal.CustomizeOptionText.GetText(); }
        }

        public System.Windows.Input.ICommand Command
        {
            // A parameter that is not a Window becomes null through the as cast, so Customize
            // falls back to the application's main window as owner. CanExecute always returns
            // true.
            get { return _command ?? (_command = SoldeVik.TelroDor.Internal.RelayCommandFactory.Create((x) => Customize(x as Window), _ => true)); }
        }

        private void Customize(Window parent)
        {
            // Only the catch block assigns this, so a non-empty value is the sole signal that an
            // error must be shown.
            string message = null;
            string statMsgType = SoldeVik.TelroDor.Internal.InstanceHolder01011.GetStatisticsName(_component);
            // The statistics start is skipped when the component yields no name, for example when
            // GetStatisticsName returns null.
            if (!SoldeVik.TelroDor.Internal.Slot260.IsNullOrEmpty(statMsgType))
            {
                SoldeVik.TelroDor.Internal.SingletonHolder2255.RecordStart(statMsgType, StatisticsPropertyType.Customize);
            }
            try
            {
                var customizers = SoldeVik.TelroDor.Internal.SingletonHolder32011.GetCustomizers(SoldeVik.TelroDor.Internal.SingletonHolder0304.GetSettings(typeof(BehaviorSettings)));
                // First set keep in memory to false, so after customization setting will be retained.
                var customizer = SoldeVik.TelroDor.Internal.InstanceHolder4686.CreateCustomizer(_component, false);
                var viewModel = SoldeVik.TelroDor.Internal.SingletonHolder32111.CreateViewModel(customizers, customizer);
                var dialog = SoldeVik.TelroDor.Internal.SingletonHolder31911.CreateDialog();
                SoldeVik.TelroDor.Internal.SingletonHolder0544.SetDataContext(dialog, viewModel);
                // A null parent, including a non-Window command parameter, makes the current
                // application's main window the owner.
                SoldeVik.TelroDor.Internal.SingletonHolder0554.SetOwner(dialog, parent ?? SoldeVik.TelroDor.Internal.SingletonHolder0414.GetMainWindow(SoldeVik.TelroDor.Internal.SingletonHolder0404.GetCurrentApplication()));
                SoldeVik.TelroDor.Internal.SingletonHolder1525.Register(SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 57564), dialog);
            }
            catch (Exception e)
            {
                // statMsgType is logged as is and may be null if the component had no statistics
                // name.
                SoldeVik.TelroDor.Internal.InstanceHolder01111.LogError(e, SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 60911), new object[] { statMsgType });
                message = SoldeVik.TelroDor.Internal.StaticInstanceHolder034.GetErrorMessage(e);
            }

            // On the success path message is still null, so nothing is shown here.
            if (!SoldeVik.TelroDor.Internal.Slot260.IsNullOrEmpty(message))
            {
                string title = SoldeVik.TelroDor.Internal.InstanceHolder01211.GetErrorTitle();
                message = SoldeVik.TelroDor.Internal.SingletonHolder3315.Format(SoldeVik.TelroDor.Internal.SingletonHolder32211.GetErrorFormat(), message);
                // A null parent, or a parent that is not a MetroWindow, takes the else branch.
                if (parent is MetroWindow mw)
                {
                    MetroDialogSettings dialogSettings = SoldeVik.TelroDor.Internal.InstanceHolder4679.CreateDialogSettings();
                    SoldeVik.TelroDor.Internal.InstanceHolder4688.SetColorScheme(dialogSettings, MetroDialogColorScheme.Accented);
                    SoldeVik.TelroDor.Internal.InstanceHolder4867.ShowMessageAsync(mw, title, message, MessageDialogStyle.Affirmative, dialogSettings);
                }
                else
                {
                    // This branch takes its owner from Slot051.GetOwnerWindow rather than from
                    // parent, so it also works when parent is null.
                    SoldeVik.TelroDor.Internal.StaticInstanceHolder035.ShowMessage(SoldeVik.TelroDor.Internal.Slot051.GetOwnerWindow(), message, title);
                }
            }
        }
    }
}
