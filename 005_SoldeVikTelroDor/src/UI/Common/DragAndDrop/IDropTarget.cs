/*
 * Receives dragged data: it reports the accepted effects, handles the drop using a control flag
 * and whether the drop lands above an element, and names a drop menu.
 */
using System.Windows;

namespace SoldeVik.TelroDor.UI.Common.DragAndDrop
{
    public interface IDropTarget
    {
        // Called with the dragged item is dragged over the drop target
        DragDropEffects GetDropEffects(IDraggedData dataObject);

        // called when the data is dropped
        void Drop(IDraggedData dataObject, ControlDroping controlFlag, bool isAboveElement);

        string GetDropMenuName(IDraggedData dataObject);
    }
}
