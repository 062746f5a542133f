using System;
using System.Windows.Threading;

namespace Promotion
{
    public sealed class PromotionManager
    {
        private readonly PromotionVM vm;

        public event EventHandler<ActionEventArgs> ActionRaised
        {
            add
            {
                lock (this)
                {
                    vm.ActionRaised += value;
                }
            }
            remove
            {
                lock (this)
                {
                    vm.ActionRaised -= value;
                }
            }
        }

        public PromotionManager()
        {
            vm = new PromotionVM();
        }
        /// <summary>
        /// Opens a new window using default Promotion Window settings.
        /// </summary>
        /// <param name="localization">A  containing the messages to be displayed in the Promotion Window.</param>
        public void ShowDialog(Localization localization)
        {
            ShowDialogCore(localization, null, Dispatcher.CurrentDispatcher);
        }

        /// <summary>
        /// Opens a new window using default Promotion Window settings.
        /// </summary>
        /// <param name="localization">A  containing the messages to be displayed in the Promotion Window.</param>
        /// <param name="parent">The parent window handle.</param>
        public void ShowDialog(Localization localization, nint parent)
        {
            ShowDialogCore(localization, parent, Dispatcher.CurrentDispatcher);
        }

        /// <summary>
        /// Opens a new window using default Promotion Window settings.
        /// </summary>
        /// <param name="localization">A  containing the messages to be displayed in the Promotion Window.</param>
        /// <param name="parent">The parent window handle.</param>
        /// <param name="dispatcher"> The thread dispatcher to use for invoking calls.</param>
        public void ShowDialog(Localization localization, nint parent, Dispatcher dispatcher)
        {
            ShowDialogCore(localization, parent, dispatcher);
        }

        private void ShowDialogCore(Localization localization, nint? parent = null, Dispatcher dispatcher = null)
        {
            vm.Localization = localization;
            var win = new PromotionWindow();
            win.DataContext = vm;

            if (parent.HasValue && parent.Value != IntPtr.Zero)
            {
                new System.Windows.Interop.WindowInteropHelper(win).Owner = parent.Value;
            }

            if (dispatcher is not null)
            {
                dispatcher.Invoke(() => win.ShowDialog());
                return;
            }

            win.ShowDialog();
        }
    }
}
