/*
 * Keeps a single insertion marker on screen during a list drag. Each BeginAdorner call for a new
 * item or edge hides the previous adorner through Clear and builds a fresh one on the shared
 * layer. Repeated calls for the same visible item and edge do nothing.
 */
using System.Windows;
using System.Windows.Documents;

namespace SoldeVik.TelroDor.UI.Common.DragAndDrop;

/// <summary>
/// Manages a ListBoxAdorner used to indicate the current insertion point
/// during a ListBox drag and drop operation.
/// </summary>
public class ListBoxAdornerManager
{
  /// <summary>
  /// The layer to add all ListBoxAdorners to.
  /// </summary>
  private AdornerLayer _adornerLayer;
  /// <summary>
  /// The ListBoxAdorner used to indicate the insertion point of a drag-drop operation.
  /// </summary>
  private ListBoxAdorner _adorner;
  /// <summary>
  /// Indicates whether the current ListBoxAdorner instance is visible.
  /// </summary>
  private bool _adornerIsVisible;

  /// <summary>
  /// Ctor
  /// </summary>
  /// <param name="adornerLayer"></param>
  internal ListBoxAdornerManager(AdornerLayer adornerLayer)
  {
    _adornerLayer = adornerLayer;
  }

  /// <summary>
  /// Indicates that an ADORNER add/remove operation has begun.
  /// </summary>
  internal void BeginAdorner(UIElement adornedItem, bool isAboveElement)
  {
    // No need to update the adorner if the adorned item hasn't changed and the adorner
    // is facing the same direction as before.
    if (_adorner != null && (_adornerIsVisible && _adorner.AdornedElement == adornedItem) && _adorner.IsAboveElement == isAboveElement)
      return;

    // The current adorner is being removed, or is changing direction.
    Clear();

    // A new adorner is built each time rather than moved, because an adorner's adorned element is
    // fixed when it is constructed; collapsed ones stay in the layer.
    _adorner = new ListBoxAdorner(adornedItem, _adornerLayer);
    _adorner.IsAboveElement = isAboveElement;
    _adorner.Attach();
    _adornerIsVisible = true;
  }

  /// <summary>
  /// Clears any state information.
  /// </summary>
  internal void Clear()
  {
    // Does nothing before the first BeginAdorner. Afterwards _adornerIsVisible is false, so the
    // next BeginAdorner rebuilds the marker even for the same item and edge.
    if (_adorner != null)
    {
      _adorner.Remove();
      _adornerIsVisible = false;
    }
  }
}
