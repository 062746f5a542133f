/*
 * Wraps a map group item as a table-of-contents node that builds view models for its children and
 * exposes them through a filterable collection view. Its tri-state selection is computed from the
 * children visible in that view, and setting it pushes the state down to every visible child
 * before notifying the parent.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public class TocGroupElementViewModel : TocElementViewModel
    {
        private readonly ICollectionView children;
        private readonly ObservableCollection<TocElementViewModel> childrenSource;

        public TocGroupElementViewModel(MapTocItem tocItem, TocElementViewModel parent,
            Func<ITocItem, bool> initialFilter = null, Predicate<object> liveFilter = null)
            : base(tocItem, parent)
        {
            // initialFilter drops child items permanently at construction and is passed down so
            // every nested group applies it too.
            var source = initialFilter == null ? tocItem.ChildItems : tocItem.ChildItems.Where(initialFilter);
            childrenSource = new ObservableCollection<TocElementViewModel>(
                source.Select(a => TocElementViewModel.CreateWrapper(a, this, initialFilter, liveFilter)));
            // Children is the default view over childrenSource, so filtering and refreshing the
            // view never removes items from the source.
            children = CollectionViewSource.GetDefaultView(childrenSource);
            CheckLiveViewFilter(liveFilter);
        }

        //group's isSelected isn't bound to children's one, where each isSelected is independent
        //thus group is:
        //1) selected if all children are selected
        //2) deselected if all children are deselected
        //3) undefined if some children are selected and some deselected
        public override bool? IsSelected
        {
            get
            {
                // A group with no visible children counts as unselected rather than undefined.
                if (Children.IsEmpty)
                    return false;

                // Only children left in the filtered view are counted: with visible children true,
                // false, false the result is null.
                if (Children.OfType<TocElementViewModel>().All(x => x.IsSelected == true))
                    return true;
                else if (Children.OfType<TocElementViewModel>().Any(x => x.IsSelected != false))
                    return null; // undefined
                else
                    return false;
            }
            set
            {
                // Assigning null is treated as deselecting all children.
                var currentState = value ?? false;

                // Children use SetIsSelected, which does not notify parents, so the parent is told
                // once below instead of once per child.
                foreach (var child in Children.OfType<TocElementViewModel>())
                    child.SetIsSelected(currentState);

                OnPropertyChanged();

                var parent = GetParent();
                if (parent == null)
                    return;
                parent.NotifyChildIsSelectedChanged();
            }
        }
        /// <summary>
        /// Recursive top-down path used by a parent group: it updates the whole subtree and raises
        /// IsSelected here without notifying upward again.
        /// </summary>
        internal override void SetIsSelected(bool value)
        {
            foreach (var child in Children.OfType<TocElementViewModel>())
                child.SetIsSelected(value);

            OnPropertyChanged(nameof(IsSelected));
        }

        public ICollectionView Children => children;
        public ObservableCollection<TocElementViewModel> ChildrenSource => childrenSource;
    }
}
