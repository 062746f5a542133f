/*
 * Event data carrying an earlier text value together with its selection start and length.
 */
namespace SoldeVik.TelroDor.UI.View
{
    using System;

    public class TextChangedByUserInteractionEventArgs : EventArgs
    {
        public String OldText { get; set; }

        public Int32 OldSelectionStart { get; set; }

        public Int32 OldSelectionLength { get; set; }
    }
}
