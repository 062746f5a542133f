/*
 * Lets queued dispatcher work above Background priority, such as input and rendering, run before
 * returning, through the application's dispatcher if one exists or else the calling thread's.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace SoldeVik.TelroDor.UI.Common
{
    public static class ApplicationExtensions
    {
        public static void DoEvents()
        {
            var application = Application.Current;
            if (application != null)
            {
                application.DoEvents();
                return;
            }

            // A nested frame keeps processing messages until the Background callback clears
            // Continue, which happens only after higher-priority items are drained.
            var frame = new DispatcherFrame();
            var operation = Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback((object a) =>
            {
                ((DispatcherFrame)a).Continue = false;
                return false;
            }), frame);

            Dispatcher.PushFrame(frame);

            // If the frame ended without the callback running, aborting stops it from firing
            // later.
            if (operation.Status != DispatcherOperationStatus.Completed)
            {
                operation.Abort();
            }
        }

        public static void DoEvents(this Application application)
        {
            if (application == null)
                throw new ArgumentNullException(nameof(application));

            application.Dispatcher.Invoke(() => { }, DispatcherPriority.Background);
        }
    }
}
