/*
 * Adds drag-and-drop behaviour to WPF elements through attached properties. Setting DragSource
 * hooks the mouse events that detect a drag gesture, find the nearest ancestor with an IDragSource
 * and start DragDrop.DoDragDrop with that source's data. Setting DropTarget hooks the drag events
 * that manage insert adorners and pass the dropped data to the IDropTarget, or open a matching
 * context menu. Static fields hold the one pending gesture and dragged element shared by every
 * element in the application. EnableAutoScroll attaches an AutoScoller that scrolls while a drag
 * hovers near a ScrollContentPresenter's edges, using the hover state that DragDropStateManager
 * keeps on every element under the pointer.
 */
namespace SoldeVik.TelroDor.UI.Common.DragAndDrop
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;

    using SoldeVik.TelroDor.MahApps.Metro.Controls;

    public static partial class DragAndDropService
    {
        /// <summary>
        /// Screen position of the last left-button press; it stays null until a press is recorded
        /// and is cleared on release or when the press cannot be mapped to screen coordinates.
        /// </summary>
        private static Point? dragStartPoint;
        /// <summary>
        /// Element that first received the last left-button press, from which the walk up to an
        /// element carrying an IDragSource starts once the pointer has moved far enough.
        /// </summary>
        private static DependencyObject dragSource;
        /// <summary>
        /// Element whose drag is in progress, set by BeginDrag and cleared by EndDrag; because it
        /// is static, only one drag is tracked at a time.
        /// </summary>
        private static DependencyObject draggedElement;

        /// <summary>
        /// The public attached properties are assigned in the static constructor, so that
        /// constructor must run before any of them is used.
        /// </summary>
        public static readonly DependencyProperty ActivateOnDragProperty;
        public static readonly DependencyProperty BringIntoViewOnDragProperty;
        public static readonly DependencyProperty DragOverStatusProperty;
        public static readonly DependencyProperty DragSourceProperty;
        public static readonly DependencyProperty DropContextMenuesProperty;
        public static readonly DependencyProperty DragStatusProperty;
        public static readonly DependencyProperty DropTargetProperty;
        public static readonly DependencyProperty AdornerManagerProperty;
        public static readonly DependencyProperty IsDraggedProperty;
        /// <summary>
        /// While scrolling, the first line scroll comes after the 75 ms interval and later ones
        /// repeat every 25 ms.
        /// </summary>
        private static readonly TimeSpan ScrollFast = TimeSpan.FromMilliseconds(75);
        private static readonly TimeSpan ScrollSlow = TimeSpan.FromMilliseconds(25);
        /// <summary>
        /// Width of the band inside each edge of the presenter in which a hovering drag scrolls.
        /// </summary>
        private const double ScrollMargin = 20;
        public static readonly DependencyProperty EnableAutoScrollProperty;
        /// <summary>
        /// Holds the AutoScoller created for an element; its change callback disposes the instance
        /// being replaced.
        /// </summary>
        private static readonly DependencyProperty AutoScollerProperty = DependencyProperty.RegisterAttached("AutoScoller", typeof(AutoScoller),
            typeof(DragAndDropService), new PropertyMetadata(null, AutoScollerPropertyChanged));

        public static readonly DependencyProperty ShowInsertAdornerProperty;
        private static int dragDropCounter;

        static DragAndDropService()
        {
            ActivateOnDragProperty = DependencyProperty.RegisterAttached("ActivateOnDrag", typeof(bool),
                typeof(DragAndDropService), new PropertyMetadata(false));
            BringIntoViewOnDragProperty = DependencyProperty.RegisterAttached("BringIntoViewOnDrag", typeof(bool),
                typeof(DragAndDropService), new PropertyMetadata(false));
            DragOverStatusProperty = DependencyProperty.RegisterAttached("DragOverStatus", typeof(DragDropEffects),
                typeof(DragAndDropService), new PropertyMetadata(DragDropEffects.None));
            // The change callback subscribes or unsubscribes the element's mouse handlers,
            // depending on whether the new value is null.
            DragSourceProperty = DependencyProperty.RegisterAttached("DragSource", typeof(IDragSource),
                typeof(DragAndDropService), new PropertyMetadata(null, DragSourcePropertyChanged));
            DropContextMenuesProperty = DependencyProperty.RegisterAttached("DropContextMenues", typeof(MenuCollection),
                typeof(DragAndDropService), new PropertyMetadata(null));
            DragStatusProperty = DependencyProperty.RegisterAttached("DragStatus", typeof(DragDropEffects),
                typeof(DragAndDropService), new PropertyMetadata(DragDropEffects.None));
            // The change callback subscribes or unsubscribes the element's drag handlers and turns
            // AllowDrop on or off.
            DropTargetProperty = DependencyProperty.RegisterAttached("DropTarget", typeof(IDropTarget),
                typeof(DragAndDropService), new PropertyMetadata(null, DropTargetPropertyChanged));
            AdornerManagerProperty = DependencyProperty.RegisterAttached("AdornerManager", typeof(ListBoxAdornerManager),
                typeof(DragAndDropService), new PropertyMetadata(null));
            IsDraggedProperty = DependencyProperty.RegisterAttached("IsDragged", typeof(bool),
                typeof(DragAndDropService), new PropertyMetadata(false));
            // Turning this on creates an AutoScoller for the element, and turning it off removes
            // and disposes that AutoScoller.
            EnableAutoScrollProperty = DependencyProperty.RegisterAttached("EnableAutoScroll", typeof(bool),
                typeof(DragAndDropService), new PropertyMetadata(false, EnableAutoScrollPropertyChanged));
            ShowInsertAdornerProperty = DependencyProperty.RegisterAttached("ShowInsertAdorner", typeof(bool),
                typeof(DragAndDropService), new FrameworkPropertyMetadata(false));
            dragDropCounter = 0;
        }

        [AttachedPropertyBrowsableForType(typeof(UIElement))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public static bool GetActivateOnDrag(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            return (bool)element.GetValue(ActivateOnDragProperty);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public static void SetActivateOnDrag(DependencyObject element, bool value)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            element.SetValue(ActivateOnDragProperty, value);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [AttachedPropertyBrowsableForType(typeof(FrameworkElement))]
        public static bool GetBringIntoViewOnDrag(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            return (bool)element.GetValue(BringIntoViewOnDragProperty);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public static void SetBringIntoViewOnDrag(DependencyObject element, bool value)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            element.SetValue(BringIntoViewOnDragProperty, value);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [AttachedPropertyBrowsableForType(typeof(UIElement))]
        public static DragDropEffects GetDragOverStatus(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            return (DragDropEffects)element.GetValue(DragOverStatusProperty);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public static void SetDragOverStatus(DependencyObject element, DragDropEffects value)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            element.SetValue(DragOverStatusProperty, value);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [AttachedPropertyBrowsableForType(typeof(UIElement))]
        public static IDragSource GetDragSource(DependencyObject element)
        {
            // A null element gives null rather than an exception, so the parent walk in
            // OnPreviewMouseMove can stop cleanly at the top of the tree.
            if (element == null)
            {
                return null;
            }
            return (IDragSource)element.GetValue(DragSourceProperty);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public static void SetDragSource(DependencyObject element, IDragSource value)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            element.SetValue(DragSourceProperty, value);
        }

        /// <summary>
        /// The property must be attached to a UIElement, because the cast throws for any other
        /// DependencyObject.
        /// </summary>
        private static void DragSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            // Any non-null source counts as a registration, and clearing the value to null removes
            // the handlers again.
            var changed = e.NewValue != null;
            if (changed)
            {
                RegisterDragSource(element);
            }
            else
            {
                UnregisterDragSource(element);
            }
        }
        public static MenuCollection GetDropContextMenues(DependencyObject obj)
        {
            return (MenuCollection)obj.GetValue(DropContextMenuesProperty);
        }

        public static void SetDropContextMenues(DependencyObject obj, MenuCollection value)
        {
            obj.SetValue(DropContextMenuesProperty, value);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [AttachedPropertyBrowsableForType(typeof(UIElement))]
        public static DragDropEffects GetDragStatus(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            return (DragDropEffects)element.GetValue(DragStatusProperty);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public static void SetDragStatus(DependencyObject element, DragDropEffects value)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            element.SetValue(DragStatusProperty, value);
        }

        [AttachedPropertyBrowsableForType(typeof(UIElement))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public static IDropTarget GetDropTarget(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            return (IDropTarget)element.GetValue(DropTargetProperty);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public static void SetDropTarget(DependencyObject element, IDropTarget value)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            element.SetValue(DropTargetProperty, value);
        }

        /// <summary>
        /// As with the drag source, the target must be a UIElement, and a null value unregisters
        /// the drop handlers.
        /// </summary>
        private static void DropTargetPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            var changed = e.NewValue != null;
            if (changed)
            {
                RegisterDropTarget(element);
            }
            else
            {
                UnregisterDropTarget(element);
            }
        }

        public static ListBoxAdornerManager GetAdornerManager(DependencyObject obj)
        {
            return (ListBoxAdornerManager)obj.GetValue(AdornerManagerProperty);
        }

        public static void SetAdornerManager(DependencyObject obj, ListBoxAdornerManager value)
        {
            obj.SetValue(AdornerManagerProperty, value);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [AttachedPropertyBrowsableForType(typeof(UIElement))]
        public static bool GetIsDragged(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            return (bool)element.GetValue(IsDraggedProperty);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public static void SetIsDragged(DependencyObject element, bool value)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            element.SetValue(IsDraggedProperty, value);
        }
        public static bool GetEnableAutoScroll(UIElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            return (bool)element.GetValue(EnableAutoScrollProperty);
        }

        public static void SetEnableAutoScroll(UIElement element, bool value)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            element.SetValue(EnableAutoScrollProperty, value);
        }

        /// <summary>
        /// Non-UIElement owners are ignored, so on them the flag has no effect.
        /// </summary>
        private static void EnableAutoScrollPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as UIElement;

            if (element != null)
            {
                // Replacing the stored value fires AutoScollerPropertyChanged, which disposes the
                // old AutoScoller so its drag handlers are detached.
                SetAutoScoller(element, (bool)e.NewValue ? new AutoScoller(element) : null);
            }
        }

        private static AutoScoller GetAutoScoller(UIElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            return (AutoScoller)element.GetValue(AutoScollerProperty);
        }

        private static void SetAutoScoller(UIElement element, AutoScoller value)
        {
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            element.SetValue(AutoScollerProperty, value);
        }
        /// <summary>
        /// Disposing the old value unsubscribes its handlers; a null old value, as on first
        /// assignment, is skipped.
        /// </summary>
        private static void AutoScollerPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var disposable = e.OldValue as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree that returns the first descendant of type T, or
        /// null for a null element or when no descendant matches; the element itself is never
        /// tested.
        /// </summary>
        private static T FindChild<T>(this DependencyObject element) where T : class
        {
            if (element == null)
            {
                return null;
            }
            for (var index = 0; index < VisualTreeHelper.GetChildrenCount(element); index++)
            {
                var child = VisualTreeHelper.GetChild(element, index);
                if (child == null)
                {
                    continue;
                }
                var result = child as T;
                if (result != null)
                {
                    return result;
                }
                // The search goes down into each child before trying the next sibling, so a deep
                // match under an earlier child beats a shallow match under a later one.
                result = FindChild<T>(child);
                if (result != null)
                {
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks up through visual parents, falling back to logical parents, and returns the
        /// nearest ancestor of the requested type, never the start element itself.
        /// </summary>
        private static TAncestorType FindAncestor<TAncestorType>(this Visual obj) where TAncestorType : DependencyObject
        {
            return FindAncestor<TAncestorType, DependencyObject>(obj, GetVisualOrLogicalParent);
        }

        private static TAncestorType FindAncestor<TAncestorType, TElementType>(this TElementType obj, Func<TElementType, TElementType> parentEvaluator)
            where TAncestorType : class
        {
            return FindAncestor(obj, parentEvaluator, ancestor => ancestor is TAncestorType) as TAncestorType;
        }

        /// <summary>
        /// The walk starts at the parent of obj and returns the first element the selector accepts,
        /// or null once the evaluator runs out of parents.
        /// </summary>
        private static object FindAncestor<TElementType>(this TElementType obj, Func<TElementType, TElementType> parentEvaluator,
            Func<TElementType, bool> ancestorSelector)
        {
            var current = parentEvaluator(obj);
            while (current != null)
            {
                if (ancestorSelector(current))
                {
                    return current;
                }
                current = parentEvaluator(current);
            }
            return null;
        }

        /// <summary>
        /// Returns the visual parent when there is one, the logical parent for a Visual with no
        /// visual parent, and the logical parent for any non-Visual such as a ContentElement.
        /// </summary>
        private static DependencyObject GetVisualOrLogicalParent(this DependencyObject element)
        {
            if (element == null)
            {
                return null;
            }
            if (element is Visual)
            {
                var parent = VisualTreeHelper.GetParent(element);
                if (parent == null)
                {
                    parent = LogicalTreeHelper.GetParent(element);
                }
                return parent;
            }
            return LogicalTreeHelper.GetParent(element);
        }

        private static DependencyObject FindCommonAncestor(this DependencyObject first, DependencyObject second)
        {
            return FindCommonAncestor<DependencyObject>(first, second, GetVisualOrLogicalParent);
        }

        /// <summary>
        /// Gathers every strict ancestor of first in a set, then walks up from second and returns
        /// the first parent found in that set. Neither argument is itself a candidate, so if A is
        /// the parent of B the result is A's parent; null input or separate trees give null.
        /// </summary>
        private static T FindCommonAncestor<T>(this T first, T second, Func<T, T> parentEvaluator) where T : DependencyObject
        {
            if (first == null || second == null)
            {
                return default(T);
            }
            var ancestors = new HashSet<T>();
            for (first = parentEvaluator(first); first != null; first = parentEvaluator(first))
            {
                ancestors.Add(first);
            }
            for (second = parentEvaluator(second); second != null; second = parentEvaluator(second))
            {
                if (ancestors.Contains(second))
                {
                    return second;
                }
            }
            return default(T);
        }

        public static bool GetShowInsertAdorner(DependencyObject obj)
        {
            return (bool)obj.GetValue(ShowInsertAdornerProperty);
        }

        public static void SetShowInsertAdorner(DependencyObject obj, bool value)
        {
            obj.SetValue(ShowInsertAdornerProperty, value);
        }

        /// <summary>
        /// Picks one value from the dropped data, preferring non-strings. The first non-null value
        /// is kept unless it is a string, in which case the next non-null non-string replaces it
        /// and the search stops. For values null, "text", 5 the result is 5; for an object followed
        /// by "x" the object stays.
        /// </summary>
        public static object GetBestDraggedDataObject(DragEventArgs e)
        {
            var data = new DragDropData(e);
            object result = null;
            foreach (var pair in data.Data)
            {
                var value = pair.Value;
                if (value == null)
                {
                    continue;
                }
                if (result == null)
                {
                    result = value;
                    continue;
                }
                // The loop continues unchanged while the current choice is already a non-string,
                // or while the candidate is another string.
                if (!(result is string) || value is string)
                {
                    continue;
                }
                result = value;
                break;
            }
            return result;
        }

        private static void UnregisterDropTarget(UIElement element)
        {
            element.DragOver -= OnDragOver;
            element.DragEnter -= OnDragEnter;
            element.DragLeave -= OnDragLeave;
            element.Drop -= OnDrop;
            element.AllowDrop = false;
        }

        /// <summary>
        /// Enables dropping on the element and hooks all four drag events to the shared static
        /// handlers.
        /// </summary>
        private static void RegisterDropTarget(UIElement element)
        {
            element.DragOver += OnDragOver;
            element.DragEnter += OnDragEnter;
            element.DragLeave += OnDragLeave;
            element.Drop += OnDrop;
            element.AllowDrop = true;
            // The unload action passed here unhooks the same handlers and turns AllowDrop off
            // again.
            element.RegisterUnloadAction(() => UnregisterDropTarget(element));
        }

        /// <summary>
        /// Marks the event handled and, on the first enter, creates a ListBoxAdornerManager for the
        /// element's adorner layer and stores it on the element, so later enters, leaves and drops
        /// reuse it.
        /// </summary>
        private static void OnDragEnter(object sender, DragEventArgs e)
        {
            e.Handled = true;
            var target = (DependencyObject)sender;
            var adornerManager = GetAdornerManager(target);
            if (adornerManager == null)
            {
                adornerManager = new ListBoxAdornerManager(AdornerLayer.GetAdornerLayer(sender as Visual));
                SetAdornerManager(target, adornerManager);
            }
        }

        /// <summary>
        /// Resets the element's drag-over status to None and clears any adorners shown while the
        /// drag hovered over it.
        /// </summary>
        private static void OnDragLeave(object sender, DragEventArgs e)
        {
            var target = (DependencyObject)sender;
            SetDragOverStatus(target, DragDropEffects.None);
            var adornerManager = GetAdornerManager(target);
            if (adornerManager != null)
            {
                adornerManager.Clear();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Completes a drop on a registered target. Adorners are cleared first; then either a
        /// context menu matching the target's command id is opened, or the data goes straight to
        /// IDropTarget.Drop. Both paths finish by ending the drag state of the element being
        /// dragged, if any.
        /// </summary>
        private static void OnDrop(object sender, DragEventArgs e)
        {
            var target = (DependencyObject)sender;
            var dropTarget = GetDropTarget(target);
            var data = new DragDropData(e);
            var adornerManager = GetAdornerManager(target);
            if (adornerManager != null)
            {
                adornerManager.Clear();
            }
            e.Handled = true;

            ContextMenu contextMenu = null;
            var contextMenus = GetDropContextMenues(target);
            if (contextMenus != null)
            {
                // A context menu is looked up only when the element has a menu collection and the
                // drop target gives a non-empty command id; the menu used is the first whose
                // CommandId equals it.
                var commandId = dropTarget.GetContextMenuCommandId(data);
                if (!string.IsNullOrEmpty(commandId))
                {
                    contextMenu = contextMenus.FirstOrDefault(menu => CustomizableContextMenuProperties.GetCommandId(menu) == commandId);
                }
            }

            // With a menu, the drop is left to the menu: it receives a data context built from the
            // dropped data and opens placed on the window containing the target.
            if (contextMenu != null && target is UIElement)
            {
                contextMenu.DataContext = data.GetContextMenuDataContext((UIElement)target);
                contextMenu.PlacementTarget = TreeHelper.TryFindParent<Window>(target);
                contextMenu.IsOpen = true;
            }
            else
            {
                // IsInsertAfter decides from the drop position relative to the target whether the
                // data goes after it rather than before.
                var insertAfter = IsInsertAfter(target as UIElement, e.GetPosition(target as IInputElement));
                // Either Ctrl key held at drop time is passed to the target as
                // ControlDroping.Pressed.
                var controlDroping = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)
                    ? ControlDroping.Pressed
                    : ControlDroping.None;
                dropTarget.Drop(data, controlDroping, insertAfter);
                SetDragOverStatus(target, DragDropEffects.None);
            }
            // Clears IsDragged and DragStatus on the dragged element; EndDrag does nothing when no
            // drag started from this application.
            EndDrag(draggedElement);
        }

        private static void UnregisterDragSource(UIElement element)
        {
            element.PreviewMouseMove -= OnPreviewMouseMove;
            element.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
            element.PreviewMouseLeftButtonUp -= OnPreviewMouseLeftButtonUp;
            element.QueryContinueDrag -= OnQueryContinueDrag;
        }

        /// <summary>
        /// Hooks the left-button and move handlers that detect a drag gesture, plus
        /// QueryContinueDrag, and passes an unload action that unhooks them.
        /// </summary>
        private static void RegisterDragSource(UIElement element)
        {
            element.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
            element.PreviewMouseMove += OnPreviewMouseMove;
            element.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
            element.QueryContinueDrag += OnQueryContinueDrag;
            element.RegisterUnloadAction(() => UnregisterDragSource(element));
        }

        /// <summary>
        /// Copies the drag effects currently reported by the system onto the dragged element's
        /// DragStatus, if a drag is in progress.
        /// </summary>
        private static void OnGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (draggedElement != null)
            {
                var effects = CoerceFeedbackEffects(e.Effects);
                SetDragStatus(draggedElement, effects);
            }
        }

        /// <summary>
        /// Ends the drag as soon as the left mouse button is no longer part of the key state.
        /// </summary>
        private static void OnQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            if ((e.KeyStates & DragDropKeyStates.LeftMouseButton) == 0)
            {
                // The sender is preferred; draggedElement is used only when the sender is not a
                // DependencyObject.
                var element = sender as DependencyObject ?? draggedElement;
                EndDrag(element);
            }
        }

        /// <summary>
        /// Starts a drag once the left button has moved beyond the system drag distance. It walks
        /// up from the pressed element to the first ancestor with an IDragSource, asks that source
        /// for the allowed effects for its data context, and runs DragDrop.DoDragDrop with the
        /// source's data.
        /// </summary>
        private static void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Moves without the left button pressed cannot start a drag.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }
            try
            {
                if (!IsDragGesture(e) || dragSource == null)
                {
                    return;
                }
                var element = dragSource;
                IDragSource source = null;
                // GetDragSource is read on each element in turn, including the pressed element
                // itself, until one returns a source.
                while (element != null && (source = GetDragSource(element)) == null)
                {
                    // A TextBox met before any source is found cancels the drag, so pointer
                    // movement inside a text box is not turned into a drag.
                    if (element is TextBox)
                    {
                        return;
                    }
                    element = VisualTreeHelper.GetParent(element);
                }
                if (element == null || source == null)
                {
                    return;
                }
                var dataContext = element.GetValue(FrameworkElement.DataContextProperty);
                var effects = CoerceAllowedEffects(source.GetDragEffects(dataContext));
                // A source that allows no effects, or an element already marked as dragged, starts
                // nothing, which prevents a second DoDragDrop while one is running.
                if (effects == DragDropEffects.None || GetIsDragged(element))
                {
                    return;
                }
                BeginDrag(element);
                // DoDragDrop does not return until the drag finishes; the element is marked
                // dragged beforehand so the state handlers see it during the drag.
                DragDrop.DoDragDrop(element, CreateDataObject(source, dataContext), effects);
            }
            catch
            {
            }
            finally
            {
                // The event is always left unhandled so other handlers of the move still run,
                // whether or not a drag began.
                e.Handled = false;
            }
        }

        /// <summary>
        /// Clears IsDragged on the given element and DragStatus on the tracked dragged element,
        /// then forgets it; a null element leaves all state untouched.
        /// </summary>
        private static void EndDrag(DependencyObject element)
        {
            if (element == null)
            {
                return;
            }
            SetIsDragged(element, false);
            if (draggedElement != null)
            {
                SetDragStatus(draggedElement, DragDropEffects.None);
            }
            draggedElement = null;
        }

        /// <summary>
        /// Marks the element as dragged and records it as the one drag in progress.
        /// </summary>
        private static void BeginDrag(DependencyObject element)
        {
            SetIsDragged(element, true);
            draggedElement = element;
        }

        /// <summary>
        /// Copies every key/value pair returned by the source into a new DataObject; when the
        /// source returns null the DataObject is empty.
        /// </summary>
        private static object CreateDataObject(IDragSource source, object dataContext)
        {
            var data = source.GetData(dataContext);
            var dataObject = new DataObject();
            if (data != null)
            {
                foreach (var pair in data)
                {
                    IsSerializable(pair.Value);
                    dataObject.SetData(pair.Key, pair.Value);
                }
            }
            return dataObject;
        }

        /// <summary>
        /// Records where and on what the left button went down, for use by the gesture check in
        /// OnPreviewMouseMove.
        /// </summary>
        private static void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var position = e.GetPosition((IInputElement)e.OriginalSource);
                // The point is stored in screen coordinates so later moves can be compared with it
                // even when a different element becomes the original source.
                dragStartPoint = ((Visual)e.OriginalSource).PointToScreen(position);
                dragSource = e.OriginalSource as DependencyObject;
            }
            catch
            {
                // If the original source is not a Visual or input element the conversion throws,
                // and no gesture is recorded.
                dragStartPoint = null;
                dragSource = null;
            }
        }

        /// <summary>
        /// Releasing the left button drops the pending gesture and ends any drag still marked on
        /// the dragged element.
        /// </summary>
        private static void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dragStartPoint = null;
            dragSource = null;
            EndDrag(draggedElement);
        }

        /// <summary>
        /// Returns true once the pointer has moved further than the system minimum drag distance
        /// along either axis from the recorded press point; without a recorded press, or if the
        /// current point cannot be mapped to the screen, it returns false.
        /// </summary>
        private static bool IsDragGesture(MouseEventArgs e)
        {
            if (!dragStartPoint.HasValue)
            {
                return false;
            }
            Point position;
            try
            {
                position = e.GetPosition((IInputElement)e.OriginalSource);
                position = ((Visual)e.OriginalSource).PointToScreen(position);
            }
            catch
            {
                return false;
            }
            // Both points are in screen coordinates; with a horizontal minimum of 4, a press at x
            // 100 and a move to x 103 is not yet a drag, while x 105 is.
            var delta = dragStartPoint.Value - position;
            if (Math.Abs(delta.X) > SystemParameters.MinimumHorizontalDragDistance)
            {
                return true;
            }
            return Math.Abs(delta.Y) > SystemParameters.MinimumVerticalDragDistance;
        }

        /// <summary>
        /// Both coercion steps return the effects unchanged, so the feedback and the allowed
        /// effects pass through as given.
        /// </summary>
        private static DragDropEffects CoerceFeedbackEffects(DragDropEffects effects)
        {
            return effects;
        }

        private static DragDropEffects CoerceAllowedEffects(DragDropEffects effects)
        {
            return effects;
        }

        /// <summary>
        /// Reports whether the value's runtime type is marked serializable; a failure such as a
        /// null value gives false instead of an exception.
        /// </summary>
        [DebuggerStepThrough]
        private static bool IsSerializable(object value)
        {
            try
            {
                return value.GetType().IsSerializable;
            }
            catch (Exception)
            {
            }
            return false;
        }

        internal partial class AutoScoller : IDisposable
        {
            /// <summary>
            /// Element whose drag events drive the scrolling; it is fixed for the lifetime of this
            /// AutoScoller.
            /// </summary>
            private readonly UIElement element;
            /// <summary>
            /// Presenter found under the element when a drag starts hovering over it, and null
            /// while no drag is over the element.
            /// </summary>
            private ScrollContentPresenter scrollContentPresenter;
            /// <summary>
            /// Current scroll timer: first the one-shot initial delay, then the repeating one.
            /// </summary>
            private DispatcherTimer scrollTimer;
            /// <summary>
            /// Last direction passed on by the drag handlers, read on each repeating tick.
            /// </summary>
            private Direction scrollDirection;
            /// <summary>
            /// Subscribing in the constructor means scrolling is active as soon as the instance is
            /// created, until Dispose unsubscribes.
            /// </summary>
            public AutoScoller(UIElement element)
            {
                this.element = element;
                SubscribeToDragEvents();
            }
            private Direction CurrentScrollDirection
            {
                get
                {
                    return scrollDirection;
                }
            }
            /// <summary>
            /// Only detaches the drag handlers; a scroll timer already running is not stopped here.
            /// </summary>
            public void Dispose()
            {
                UnsubscribeFromDragEvents();
            }
            private void SubscribeToDragEvents()
            {
                element.DragOver += element_DragOver;
                // IsDragDropOverChangedEvent is routed directly, so the handler has to be on the
                // element itself to receive it.
                element.AddHandler(DragDropStateManager.IsDragDropOverChangedEvent, new RoutedEventHandler(element_IsDragDropOverChanged));
            }
            private void UnsubscribeFromDragEvents()
            {
                element.DragOver -= element_DragOver;
                element.RemoveHandler(DragDropStateManager.IsDragDropOverChangedEvent, new RoutedEventHandler(element_IsDragDropOverChanged));
            }

            /// <summary>
            /// While a drag hovers, each DragOver works out the edge band the pointer is in, in
            /// presenter coordinates, and passes that direction on.
            /// </summary>
            private void element_DragOver(object sender, DragEventArgs e)
            {
                if (scrollContentPresenter != null)
                {
                    UpdateScrollDirection(GetDirection(scrollContentPresenter, e.GetPosition(scrollContentPresenter)));
                }
            }
            /// <summary>
            /// When the drag starts hovering over the element or any of its descendants the
            /// presenter is looked up; when it leaves, the presenter is dropped and the direction
            /// reset to None.
            /// </summary>
            private void element_IsDragDropOverChanged(object sender, RoutedEventArgs e)
            {
                if (DragDropStateManager.GetIsDragDropOver(element))
                {
                    scrollContentPresenter = GetScrollContentPresenter(element);
                    return;
                }
                scrollContentPresenter = null;
                UpdateScrollDirection(Direction.None);
            }
            /// <summary>
            /// Stops and forgets the current timer; calling it with no timer does nothing.
            /// </summary>
            private void ReleaseScrollTimer()
            {
                if (scrollTimer != null)
                {
                    scrollTimer.Stop();
                    scrollTimer = null;
                }
            }
            /// <summary>
            /// Replaces any running timer with a new one whose first tick comes after 75 ms on the
            /// element's dispatcher at input priority.
            /// </summary>
            private void CreateScrollTimer()
            {
                ReleaseScrollTimer();
                scrollTimer = new DispatcherTimer(ScrollFast, DispatcherPriority.Input, OnScrollTimerTick, element.Dispatcher);
                scrollTimer.Start();
            }
            /// <summary>
            /// The first tick swaps the initial timer for one that repeats every 25 ms, so
            /// scrolling starts after the longer delay and then runs at the shorter interval.
            /// </summary>
            private void OnScrollTimerTick(object sender, EventArgs e)
            {
                ReleaseScrollTimer();
                scrollTimer = new DispatcherTimer(ScrollSlow, DispatcherPriority.Input, OnScrollTimer, element.Dispatcher);
                scrollTimer.Start();
            }
            /// <summary>
            /// On each repeating tick, scrolls the owning ScrollViewer one line in the current
            /// direction; None or a missing viewer does nothing.
            /// </summary>
            private void OnScrollTimer(object sender, EventArgs e)
            {
                var scrollViewer = GetScrollViewer(scrollContentPresenter);
                if (scrollViewer == null)
                {
                    return;
                }
                switch (CurrentScrollDirection)
                {
                    case Direction.Up:
                        scrollViewer.LineUp();
                        return;
                    case Direction.Down:
                        scrollViewer.LineDown();
                        return;
                    case Direction.Left:
                        scrollViewer.LineLeft();
                        return;
                    case Direction.Right:
                        scrollViewer.LineRight();
                        return;
                    default:
                        return;
                }
            }
            /// <summary>
            /// Uses the element itself when it is a ScrollContentPresenter, and otherwise the first
            /// one found among its visual descendants.
            /// </summary>
            private static ScrollContentPresenter GetScrollContentPresenter(UIElement element)
            {
                var scrollContentPresenter = element as ScrollContentPresenter;
                if (!(element is ScrollContentPresenter))
                {
                    scrollContentPresenter = FindChild<ScrollContentPresenter>(element);
                }
                return scrollContentPresenter;
            }
            /// <summary>
            /// Prefers the presenter's ScrollOwner and falls back to the nearest ScrollViewer
            /// ancestor.
            /// </summary>
            private static ScrollViewer GetScrollViewer(ScrollContentPresenter presenter)
            {
                var scrollViewer = presenter.ScrollOwner;
                if (scrollViewer == null)
                {
                    scrollViewer = FindAncestor<ScrollViewer>(presenter);
                }
                return scrollViewer;
            }
            /// <summary>
            /// Maps a point in presenter coordinates to the edge band it lies in. For a 200 by 100
            /// presenter, (10, 50) is Left, (195, 50) is Right, (100, 15) is Up, (100, 90) is Down,
            /// and (100, 50) or any point outside the bounds is None.
            /// </summary>
            private static Direction GetDirection(ScrollContentPresenter presenter, Point position)
            {
                var bounds = new Rect(0.0, 0.0, presenter.ActualWidth, presenter.ActualHeight);
                if (bounds.Contains(position))
                {
                    // Horizontal bands are tested first, so a point in a corner, such as (5, 5),
                    // scrolls left or right rather than up or down.
                    if (position.X <= ScrollMargin)
                    {
                        return Direction.Left;
                    }
                    if (position.X >= bounds.Right - ScrollMargin)
                    {
                        return Direction.Right;
                    }
                    if (position.Y <= ScrollMargin)
                    {
                        return Direction.Up;
                    }
                    if (position.Y >= bounds.Bottom - ScrollMargin)
                    {
                        return Direction.Down;
                    }
                }
                return Direction.None;
            }
            internal enum Direction
            {
                None,
                Up,
                Down,
                Left,
                Right
            }
        }

        /// <summary>
        /// Tracks which element a drag is currently over across the whole application. The element
        /// that directly receives drag enter gets IsDragDropDirectlyOver, and it and all its visual
        /// or logical ancestors get IsDragDropOver. Each element whose flag changes and which is an
        /// input element receives IsDragDropOverChangedEvent.
        /// </summary>
        public static class DragDropStateManager
        {
            public static readonly RoutedEvent IsDragDropOverChangedEvent;
            /// <summary>
            /// The read-only keys are private, so only this class can change the hover flags while
            /// everyone else can read and bind them.
            /// </summary>
            private static readonly DependencyPropertyKey IsDragDropOverPropertyKey;
            public static readonly DependencyProperty IsDragDropOverProperty;
            private static readonly DependencyPropertyKey IsDragDropDirectlyOverPropertyKey;
            public static readonly DependencyProperty IsDragDropDirectlyOverProperty;
            /// <summary>
            /// Deepest element the drag is currently over, or null when no drag is over any
            /// element.
            /// </summary>
            private static DependencyObject directlyOverElement;
            /// <summary>
            /// Pending deferred reset scheduled by a drag leave; it stays set until the next drag
            /// enter clears it, so further leaves before then schedule nothing.
            /// </summary>
            private static DispatcherOperation asyncResetOperation;
            public static bool GetIsDragDropOver(DependencyObject element)
            {
                if (element == null)
                {
                    throw new ArgumentNullException(nameof(element));
                }
                return (bool)element.GetValue(IsDragDropOverProperty);
            }
            private static void SetIsDragDropOver(DependencyObject element, bool value)
            {
                if (element == null)
                {
                    throw new ArgumentNullException(nameof(element));
                }
                element.SetValue(IsDragDropOverPropertyKey, value);
            }
            public static bool GetIsDragDropDirectlyOver(DependencyObject element)
            {
                if (element == null)
                {
                    throw new ArgumentNullException(nameof(element));
                }
                return (bool)element.GetValue(IsDragDropDirectlyOverProperty);
            }
            private static void SetIsDragDropDirectlyOver(DependencyObject element, bool value)
            {
                if (element == null)
                {
                    throw new ArgumentNullException(nameof(element));
                }
                element.SetValue(IsDragDropDirectlyOverPropertyKey, value);
            }
            static DragDropStateManager()
            {
                // Direct routing means the change event reaches only the element whose flag
                // changed, not its ancestors.
                IsDragDropOverChangedEvent = EventManager.RegisterRoutedEvent("IsDragDropOverChanged", RoutingStrategy.Direct,
                    typeof(RoutedEventHandler), typeof(DragDropStateManager));
                IsDragDropOverPropertyKey = DependencyProperty.RegisterAttachedReadOnly("IsDragDropOver", typeof(bool),
                    typeof(DragDropStateManager), new PropertyMetadata(false));
                IsDragDropOverProperty = IsDragDropOverPropertyKey.DependencyProperty;
                IsDragDropDirectlyOverPropertyKey = DependencyProperty.RegisterAttachedReadOnly("IsDragDropDirectlyOver", typeof(bool),
                    typeof(DragDropStateManager), new PropertyMetadata(false));
                IsDragDropDirectlyOverProperty = IsDragDropDirectlyOverPropertyKey.DependencyProperty;
                // Class handlers on every UIElement and ContentElement let hover tracking work
                // without registering anything per element.
                EventManager.RegisterClassHandler(typeof(UIElement), DragDrop.PreviewDragEnterEvent, new DragEventHandler(OnDragEnter));
                EventManager.RegisterClassHandler(typeof(UIElement), DragDrop.PreviewDragLeaveEvent, new DragEventHandler(OnDragLeave));
                EventManager.RegisterClassHandler(typeof(UIElement), DragDrop.PreviewDropEvent, new DragEventHandler(OnDrop));
                EventManager.RegisterClassHandler(typeof(ContentElement), DragDrop.PreviewDragEnterEvent, new DragEventHandler(OnDragEnter));
                EventManager.RegisterClassHandler(typeof(ContentElement), DragDrop.PreviewDragLeaveEvent, new DragEventHandler(OnDragLeave));
                EventManager.RegisterClassHandler(typeof(ContentElement), DragDrop.PreviewDropEvent, new DragEventHandler(OnDrop));
            }
            /// <summary>
            /// Moves the hover state to the element the drag has just entered and cancels any reset
            /// scheduled by the preceding leave.
            /// </summary>
            private static void OnDragEnter(object sender, DragEventArgs e)
            {
                // Class handlers run for every element on the route, and only the call for the
                // original source itself is acted on.
                if (sender != e.OriginalSource)
                {
                    return;
                }
                var element = (DependencyObject)e.OriginalSource;
                ResetDirectlyOverElement(element);
                if (asyncResetOperation == null)
                {
                    return;
                }
                // Aborting the deferred reset keeps a leave immediately followed by an enter, as
                // when moving between child elements, from briefly clearing the flags.
                asyncResetOperation.Abort();
                asyncResetOperation = null;
            }

            /// <summary>
            /// Schedules clearing of the hover state rather than clearing it at once, so a drag
            /// enter arriving next can cancel it.
            /// </summary>
            private static void OnDragLeave(object sender, DragEventArgs e)
            {
                if (sender != e.OriginalSource || asyncResetOperation != null)
                {
                    return;
                }
                var dispatcher = Dispatcher.CurrentDispatcher;
                // If no enter arrives before the dispatcher reaches this item at normal priority,
                // the drag has left every element and all flags are cleared.
                asyncResetOperation = dispatcher.BeginInvoke(new Action(() => ResetDirectlyOverElement(null)), DispatcherPriority.Normal);
            }
            /// <summary>
            /// A drop ends the hover at once, without the deferral used on leave.
            /// </summary>
            private static void OnDrop(object sender, DragEventArgs e)
            {
                if (sender != e.OriginalSource)
                {
                    return;
                }
                ResetDirectlyOverElement(null);
            }
            /// <summary>
            /// Moves the directly-over element from the old one to the given one, touching only the
            /// elements that are not shared ancestors of both.
            /// </summary>
            private static void ResetDirectlyOverElement(DependencyObject element)
            {
                if (element == directlyOverElement)
                {
                    return;
                }
                DependencyObject commonAncestor = null;
                // With either side null there is no common ancestor, so the whole chain up to the
                // root is updated.
                if (directlyOverElement != null && element != null)
                {
                    commonAncestor = FindCommonAncestor(directlyOverElement, element);
                }
                // Clearing runs before setting, so an element on both chains ends up true. For an
                // old A and new B under the same parent P, only A is cleared and only B is set,
                // while P and above stay true.
                UpdateIsDragDropOver(directlyOverElement, commonAncestor, false);
                directlyOverElement = element;
                UpdateIsDragDropOver(element, commonAncestor, true);
            }

            /// <summary>
            /// Sets the directly-over flag on the element only, then sets IsDragDropOver on it and
            /// each parent up to but excluding the common ancestor; a null common ancestor means
            /// every element up to the root.
            /// </summary>
            private static void UpdateIsDragDropOver(DependencyObject element, DependencyObject commonAncestor, bool value)
            {
                if (element == null)
                {
                    return;
                }
                SetIsDragDropDirectlyOver(element, value);
                while (element != null && element != commonAncestor)
                {
                    SetIsDragDropOver(element, value);
                    var inputElement = element as IInputElement;
                    if (inputElement != null)
                    {
                        // Only input elements can raise the routed event; other elements in the
                        // chain get the flag set without a notification.
                        inputElement.RaiseEvent(new RoutedEventArgs(IsDragDropOverChangedEvent));
                    }
                    element = GetVisualOrLogicalParent(element);
                }
            }
        }
    }
}
