/*
 * Carries the dragged payload as string-keyed values plus an extra tag object.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.UI.Common.DragAndDrop
{
    public interface IDraggedData
    {
        IDictionary<string, object> Values { get; }
        object Tag { get; }
    }
}
