/*
 * Routed event args with a settable Cancel flag; each constructor only forwards to the matching
 * base constructor.
 */
using System.Windows;

namespace SoldeVik.TelroDor.UI.View
{
    public class CancelRoutedEventArgs : RoutedEventArgs
    {
        public CancelRoutedEventArgs(): base()
        {
        }
        public CancelRoutedEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {
        }
        public CancelRoutedEventArgs(RoutedEvent routedEvent, object source) :
            base(routedEvent, source)
        {
        }
        /// <summary>
        /// Starts false; nothing here reads it, so it matters only where the raising code checks
        /// it.
        /// </summary>
        public bool Cancel { get; set; }
    }
}
