/*
 * Pairs the object being dragged with the element it is dropped on, both settable after
 * construction.
 */
using System.Windows;

namespace SoldeVik.TelroDor.UI.Common.DragAndDrop;

internal sealed class DragAndDropData
{
  public DragAndDropData(object data, UIElement dropTarget)
  {
    DraggedData = data;
    DropTarget = dropTarget;
  }

  public object DraggedData { get; set; }

  public UIElement DropTarget { get; set; }
}
