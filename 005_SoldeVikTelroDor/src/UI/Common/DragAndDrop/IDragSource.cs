/*
 * For a given data context, reports the allowed WPF drag effects and a string-keyed data payload.
 */
using System.Collections.Generic;
using System.Windows;

namespace SoldeVik.TelroDor.UI.Common.DragAndDrop
{
    // A drag source is the origin of the drag and drop data
    public interface IDragSource
    {
        DragDropEffects GetDragEffects(object dataContext);
        IDictionary<string, object> GetData(object dataContext);
    }
}
