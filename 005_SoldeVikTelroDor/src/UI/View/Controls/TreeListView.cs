using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SoldeVik.TelroDor.UI.View.Controls;

namespace SoldeVik.TelroDor.UI.View.Controls
{
    public partial class TreeListView : TreeView
    {

        /// <summary>
        /// Dependency properties behind the Columns, AllowsColumnReorder and AllowsMultiSeletion
        /// wrappers below; none of them registers a default value or change callback.
        /// </summary>
        public static readonly DependencyProperty AllowsColumnReorderProperty = DependencyProperty.Register("AllowsColumnReorder", typeof(bool), typeof(TreeListView));
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register("Columns", typeof(GridViewColumnCollection), typeof(TreeListView));
        /// <summary>
        /// sv_ is the template's cells viewer and sv2_ its headers viewer; both stay null until the
        /// Loaded handler finds them, and either may still be null afterwards if the template lacks
        /// that part.
        /// </summary>
        private ScrollViewer sv_ = null, sv2_ = null;
        /// <summary>
        /// Reflected handle to the base TreeView's non-public IsSelectionChangeActive instance
        /// property, resolved once in the static constructor; it is null if the lookup finds
        /// nothing.
        /// </summary>
        private static readonly PropertyInfo pi_SelectionChange;
        /// <summary>
        /// Range tracker for the current click sequence; null means there is no anchor, and a plain
        /// click resets it to null so the next Shift range starts fresh.
        /// </summary>
        private TreeListView.SelectionTracker ls_ = null;
        /// <summary>
        /// The tree's own record of which containers are multi-selected, kept in step by
        /// MultiSelectionContext.OnSelectionChanged.
        /// </summary>
        private ObservableCollection<TreeViewItem> _selectedItems;
        public static readonly DependencyProperty AllowsMultiSeletionProperty = DependencyProperty.Register("AllowsMultiSeletion", typeof(bool), typeof(TreeListView));

        public TreeListView()
        {
            // The template's named scroll viewers can only be looked up once the template is
            // applied, so the lookup waits for Loaded.
            Loaded += new RoutedEventHandler(this.TreeListView_Loaded);
            this.AllowMultiSelection(this);
        }

        private void sv2_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Copies the headers viewer's vertical offset to the cells viewer, and makes the cells
            // viewer's vertical bar follow the headers viewer's visibility; an offset of 0 or a
            // missing cells viewer returns early.
            double verticalOffset = e.VerticalOffset;
            if (verticalOffset == 0.0 || this.sv_ == null)
                return;
            this.sv_.ScrollToVerticalOffset(e.VerticalOffset);
            if (this.sv2_.Visibility == Visibility.Visible)
                this.sv_.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
            else
                this.sv_.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
        }

        public GridViewColumnCollection Columns
        {
            get => (GridViewColumnCollection)this.GetValue(TreeListView.ColumnsProperty);
            set => this.SetValue(TreeListView.ColumnsProperty, (object)value);
        }

        public bool AllowsColumnReorder
        {
            get => (bool)this.GetValue(TreeListView.AllowsColumnReorderProperty);
            set => this.SetValue(TreeListView.AllowsColumnReorderProperty, (object)value);
        }

        public bool AllowsMultiSeletion
        {
            get => (bool)this.GetValue(TreeListView.AllowsMultiSeletionProperty);
            set => this.SetValue(TreeListView.AllowsMultiSeletionProperty, (object)value);
        }

        /// <summary>
        /// Reads and writes the base TreeView's internal flag through reflection, so it depends on
        /// pi_SelectionChange having been found.
        /// </summary>
        public bool IsSelectionChangeActive
        {
            get => (bool)TreeListView.pi_SelectionChange.GetValue((object)this, (object[])null);
            set => TreeListView.pi_SelectionChange.SetValue((object)this, (object)value, (object[])null);
        }

        public ObservableCollection<TreeViewItem> SelectedItems
        {
            get => this._selectedItems;
            set => this._selectedItems = value;
        }

        /// <summary>
        /// Hooks SelectedItemChanged on the given tree to a context whose owner is this instance;
        /// when the reflected property is missing it returns before SelectedItems is created,
        /// leaving it null and multi-selection unwired.
        /// </summary>
        public void AllowMultiSelection(TreeListView treeView)
        {
            MultiSelectionContext context = new MultiSelectionContext();
            context.Owner = this;
            context.SourceTree = treeView;
            if (TreeListView.pi_SelectionChange == null)
                return;
            this.SelectedItems = new ObservableCollection<TreeViewItem>();
            context.SourceTree.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(context.OnSelectionChanged);
        }

        private void OnItemSelected(object sender, RoutedEventArgs e)
        {
            if (!this.AllowsMultiSeletion)
                return;
            this.SetSelectedItems(e.OriginalSource as TreeViewItem);
        }

        /// <summary>
        /// Feeds a clicked container to the tracker, creating one if none exists; calls made while
        /// the tracker is inside its own change handling are ignored.
        /// </summary>
        private void SetSelectedItems(TreeViewItem tvi)
        {
            if (this.ls_ == null)
                this.ls_ = new TreeListView.SelectionTracker();
            if (!this.ls_.InSelectedItemChanged)
                this.ls_.SetSelectedItems(tvi);
        }

        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Resolves the ItemsControl that owns the clicked element as a container and continues
            // only when that owner is a TreeViewItem.
            TreeViewItem sendertvi = ItemsControl.ItemsControlFromItemContainer(e.OriginalSource as DependencyObject) as TreeViewItem;
            if (sendertvi == null)
                return;
            // When a TextBox or ComboBox holds keyboard focus, logical focus in its focus scope
            // moves to the clicked item.
            if (Keyboard.FocusedElement as TextBox != null || Keyboard.FocusedElement is ComboBox)
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(Keyboard.FocusedElement as DependencyObject), sendertvi);
            if (this.AllowsMultiSeletion)
            {
                // A click without Ctrl or Shift drops the tracker, so its old_/new_ anchor history
                // starts over.
                if (!Keyboard.IsKeyDown(Key.LeftCtrl) && !Keyboard.IsKeyDown(Key.RightCtrl) && !Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift))
                    this.ls_ = null;

                // With Ctrl held, clicking an already selected item marks it as ActiveItem and
                // deselects it, and OnSelectionChanged then removes it from SelectedItems.
                // Clicking an unselected item returns without marking the event handled, so normal
                // click processing continues.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (!sendertvi.IsSelected)
                        return;
                    var selection = this.ls_ ?? new SelectionTracker();
                    selection.ActiveItem = sendertvi;
                    sendertvi.IsSelected = false;
                    return;
                }
                // Computes the new range first; setting IsSelected afterwards raises
                // SelectedItemChanged, whose handler applies that range.
                this.SetSelectedItems(sendertvi);
            }
            if (!sendertvi.IsSelected)
                sendertvi.IsSelected = true;
        }


        /// <summary>
        /// Returns the item itself if it is a TreeView, otherwise walks visual parents upward until
        /// one is.
        /// </summary>
        private static TreeView GetTreeView(DependencyObject item)
        {
            if (item as TreeView != null)
            {
                return item as TreeView;
            }
            else
            {
                DependencyObject par = System.Windows.Media.VisualTreeHelper.GetParent(item);
                while (!(par is TreeView))
                {
                    par = System.Windows.Media.VisualTreeHelper.GetParent(par);
                }
                return par as TreeView;
            }
        }

        /// <summary>
        /// Collects the realized items strictly between a and b in depth-first order, one recursion
        /// per step. For siblings A,B,C,D without realized children, (A,D) steps A to B and B to C,
        /// then stops when the next item is D, giving [B,C]. Equal arguments, or running off the
        /// end of the tree, end the list.
        /// </summary>
        private static IEnumerable<TreeViewItem> GetSelectedItems(TreeViewItem a, TreeViewItem b)
        {
            var selectedItems = new List<TreeViewItem>();
            if (object.ReferenceEquals(a, b)) return selectedItems;
            var next = GetSelectedParent(a, false);
            if (next is null || object.ReferenceEquals(next, b)) return selectedItems;
            selectedItems.Add(next);
            selectedItems.AddRange(GetSelectedItems(next, b));
            return selectedItems;
        }

        /// <summary>
        /// Returns the item after c in depth-first pre-order: c's first realized child unless
        /// a_isParent is set, otherwise its next sibling. With no next sibling, it recurses into
        /// the owning control with a_isParent true so that control's next sibling is used. Null
        /// means c has no owning ItemsControl, which is where the walk ends.
        /// </summary>
        private static TreeViewItem GetSelectedParent(ItemsControl c, bool a_isParent)
        {
            if (!a_isParent)
            {
                var children = GetAllItems(c);
                if (children.Count > 0)
                    return children[0];
            }
            var p = ItemsControlFromItemContainer(c);
            if (p is null)
            {
                return null;
            }
            var l = GetAllItems(p);
            var i = 0;
            for (; i < l.Count; i++)
            {
                if (object.Equals(c, l[i]))
                    break;
            }
            // When c is not found the index already equals l.Count, so after the increment the
            // walk climbs to the parent.
            i++;
            if (i < l.Count)
                return l[i];
            return GetSelectedParent(p, true);
        }

        private static List<TreeViewItem> GetAllItems(ItemsControl control)
        {
            var items = new List<TreeViewItem>();
            // ContainerFromIndex yields null for items without a generated container, so those
            // items are left out of range walks.
            for (var i = 0; i < control.Items.Count; i++)
                if (control.ItemContainerGenerator.ContainerFromIndex(i) is TreeViewItem item)
                    items.Add(item);
            return items;
        }

        /// <summary>
        /// Items that are not already TreeListViewItem instances get a new TreeListViewItem as
        /// their container.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeListViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeListViewItem;
        }

        static TreeListView()
        {
            pi_SelectionChange = typeof(TreeView).GetProperty("IsSelectionChangeActive", BindingFlags.NonPublic | BindingFlags.Instance);
        }
        private void TreeListView_Loaded(object sender, RoutedEventArgs e)
        {
            sv_ = (ScrollViewer)Template.FindName("CellsScrollViewer", this);

            sv2_ = (ScrollViewer)Template.FindName("HeadersScrollViewer", this);
            if (sv2_ is null) return;
            sv2_.ScrollChanged += this.sv2_ScrollChanged;
        }
        /// <summary>
        /// Holds the last two clicked items (old_, new_), the range computed from them, and the
        /// item Ctrl-click is removing.
        /// </summary>
        private class SelectionTracker
        {
            private TreeViewItem old_;
            private TreeViewItem new_;
            private List<TreeViewItem> _selectedItems;
            private TreeViewItem _lastSelItem;
            private bool _inSelectedItemChanged;

            public List<TreeViewItem> SelectedItems
            {
                get => this._selectedItems;
                private set => this._selectedItems = value;
            }

            public TreeViewItem ActiveItem
            {
                get => this._lastSelItem;
                set => this._lastSelItem = value;
            }

            public bool InSelectedItemChanged
            {
                get => this._inSelectedItemChanged;
                set => this._inSelectedItemChanged = value;
            }

            public SelectionTracker()
            {
                this._selectedItems = new List<TreeViewItem>();
            }

            /// <summary>
            /// Without Shift the range is just the clicked item. With Shift, a walk from the tree
            /// root decides which of old_ and new_ comes first, and the range is first, everything
            /// between, then last. Example: old_=C, new_=A with siblings A,B,C; the walk reaches A
            /// first, so o=A, n=C and the range is [A,B,C].
            /// </summary>
            public void SetSelectedItems(TreeViewItem a)
            {
                this.old_ = this.new_;
                this.new_ = a;
                this.SelectedItems.Clear();
                if (!Keyboard.IsKeyDown(Key.LeftShift) && !Keyboard.IsKeyDown(Key.RightShift))
                {
                    this.SelectedItems.Add(this.new_);
                    return;
                }

                var o = this.old_;
                var n = this.new_;
                // When neither item is met in the walk, o and n keep their old_/new_ order. On a
                // fresh tracker old_ is null, so the walk meets new_ and only new_ is added.
                if (!(this.new_ is null) && !object.ReferenceEquals(this.new_, this.old_))
                {

                    for (var p = GetSelectedParent(GetTreeView(this.new_), false); null != p; p = GetSelectedParent(p, false))
                    {
                        if (object.ReferenceEquals(p, this.old_))
                        {
                            o = this.old_;
                            n = this.new_;
                            break;
                        }
                        else if (object.ReferenceEquals(p, this.new_))
                        {
                            o = this.new_;
                            n = this.old_;
                            break;
                        }
                    }
                }

                if (!(o is null))
                {
                    this.SelectedItems.Add(o);
                }

                if (!(o is null) && !(n is null))
                {
                    this.SelectedItems.AddRange(GetSelectedItems(o, n));
                }

                if (!(n is null))
                {
                    this.SelectedItems.Add(n);
                }
            }
        }

        /// <summary>
        /// Applies a tracker's computed range to the owner's SelectedItems and to the containers'
        /// IsSelected flags whenever the source tree reports a selection change.
        /// </summary>
        private sealed class MultiSelectionContext
        {
            public TreeListView Owner;
            public TreeListView SourceTree;

            internal void OnSelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
            {
                if (!this.Owner.AllowsMultiSeletion)
                    return;
                // Setting IsSelected below raises SelectedItemChanged again; InSelectedItemChanged
                // turns those nested calls into no-ops.
                SelectionTracker selection = this.SourceTree.ls_ ?? new SelectionTracker();
                if (selection.InSelectedItemChanged)
                    return;
                selection.InSelectedItemChanged = true;
                bool wasActive = this.Owner.IsSelectionChangeActive;
                // The item flips below run with the base TreeView's internal flag raised; the
                // previous value is restored at the end.
                this.Owner.IsSelectionChangeActive = true;

                // With a modifier held, existing members stay selected except the ActiveItem.
                // Without one, only members inside the new range stay selected and the set is
                // rebuilt from the range.
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl) || Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
                {
                    foreach (TreeViewItem item in this.Owner.SelectedItems)
                        item.IsSelected = !object.Equals(item, selection.ActiveItem);
                }
                else
                {
                    foreach (TreeViewItem item in this.Owner.SelectedItems)
                        item.IsSelected = selection.SelectedItems.Contains(item);
                    this.Owner.SelectedItems.Clear();
                }

                foreach (TreeViewItem item in selection.SelectedItems)
                {
                    if (!this.Owner.SelectedItems.Contains(item))
                    {
                        this.Owner.SelectedItems.Add(item);
                        item.IsSelected = true;
                    }
                }

                // Completes a Ctrl-click deselection by removing the ActiveItem from the set after
                // the range has been merged in.
                if (selection.ActiveItem != null && this.Owner.SelectedItems.Contains(selection.ActiveItem))
                {
                    selection.ActiveItem.IsSelected = false;
                    this.Owner.SelectedItems.Remove(selection.ActiveItem);
                }

                // Clearing the range and ActiveItem stops a later change event from applying this
                // click's result again.
                selection.SelectedItems.Clear();
                selection.ActiveItem = null;
                this.Owner.IsSelectionChangeActive = wasActive;
                selection.InSelectedItemChanged = false;
            }
        }

    }
}
