/*
 * A view model for a group node in a data-source tree, holding child view models built from the
 * group's layer children and exposing them through a live-filtered collection view. Selection is
 * tri-state: setting it pushes the value down to every child, while child property changes bubble
 * up and make the group recompute its state from its valid children. Each group command is created
 * lazily and cached; most fan out to the child commands, and each records a usage statistic.
 * Filter property names are toggled or cleared on this group and recursively on every nested
 * group.
 */
using ArcGIS.Desktop.Framework;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.UI.Common;
using Statistics = SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels.DataSourceManager
{
    public class DSMGroupElementVM : DSMTocElementVM
    {
        public DSMGroupElementVM(SoldeVik.TelroDor.Internal.SearchableLayer tocElement, DSMTocElementVM parent, Func<SoldeVik.TelroDor.Internal.SearchableLayer, bool> initialFilter, Predicate<object> liveFilter) : base(tocElement, parent)
        {
            IsSelected = true;
            // Only children passing initialFilter get view models, each created with this group as
            // parent; nested groups build their own subtrees in the same way.
            var childrenList = tocElement.Children.Where(initialFilter).Select(childElement => DSMTocElementVM.Create(childElement, this, initialFilter, liveFilter)).ToList();

            // Sets the source for the evaluation of child properties on which to filter.
            ChildrenCollection = new ObservableCollection<DSMTocElementVM>(childrenList);
            // The view wraps the plain list, not the observable collection, so items added to
            // ChildrenCollection later would not appear in the view.
            ChildrenSource = new CollectionViewSource
            {
                Source = childrenList,
                IsLiveFilteringRequested = true
            };
            // The handler asks liveFilter about each item; with live filtering on, it runs again
            // when any property named in LiveFilteringProperties changes on an item.
            ChildrenSource.Filter += new FilterEventHandler((sender, args) =>
            {
                args.Accepted = liveFilter(args.Item);
            });
            SubscribeOnChildrenEvents();
        }

        private bool? _isSelected;
        public override bool? IsSelected
        {
            get => GetIsSelected();
            // Pushing the value to children would make each child raise IsSelected, so the child
            // handler is muted during the loop to avoid one recomputation per child; the single
            // notification afterwards covers the whole change.
            set
            {
                //update itself
                if(value == _isSelected) return;
                _isSelected = value;

                //update children
                _updateFromChild = false;
                foreach (var c in ChildrenCollection)
                {
                    c.IsSelected = _isSelected;
                }

                _updateFromChild = true;

                OnPropertyChanged();
            }
        }
        /// <summary>
        /// A group counts as valid if at least one child is valid, so an empty group is invalid.
        /// </summary>
        public override bool IsValid => ChildrenCollection.Any(c => c.IsValid);

        public CollectionViewSource ChildrenSource { get; }
        public ObservableCollection<string> ChildrenFilterProperties => ChildrenSource.LiveFilteringProperties;
        public ICollectionView Children => ChildrenSource.View;
        /// <summary>
        /// Only the items that currently pass the live filter.
        /// </summary>
        public IEnumerable<DSMTocElementVM> FilteredChildren => ChildrenSource.View.OfType<DSMTocElementVM>();
        public ObservableCollection<DSMTocElementVM> ChildrenCollection { get; }

        private ICommand _changeDataStoreCommand;
        public override ICommand ChangeDataStoreCommand
        {
            get
            {
                if (_changeDataStoreCommand == null)
                    _changeDataStoreCommand = new RelayCommand((_) =>
                    {
                        var wspName = Tool.ChangeDataStoreDialog();
                        if (string.IsNullOrEmpty(wspName)) return;

                        // Only children visible through the filtered view receive the new
                        // workspace name; hidden children keep their data store.
                        foreach (var child in Children.OfType<DSMTocElementVM>())
                        {
                            child.ChangeDataStoreCommand.Execute(wspName);
                        }
                    });
                return _changeDataStoreCommand;
            }
        }

        /// <summary>
        /// Each visible child with at least one pending change is reported as a single
        /// TocElementChange.
        /// </summary>
        public override IEnumerable<IDSMChange> Changes => Children.OfType<DSMTocElementVM>().Where((DSMTocElementVM tocElement) => tocElement.Changes.Any()).Select ((DSMTocElementVM tocElement) => new TocElementChange(tocElement));

        private ICommand _changeDataSourceCommand;
        public override ICommand ChangeCommand
        {
            get 
            {
                if (_changeDataSourceCommand == null)
                    _changeDataSourceCommand = new RelayCommand((_) =>
                        {
                            var path = Tool.ChangeDataStoreDialog();
                            // The statistic is counted before the cancel check, so a cancelled
                            // dialog still counts as one use.
                            Statistics.StatisticsManager.IncreaseValue(Tool.Name, Statistics.StatisticsPropertyType.ChangeGroupElementExecuted);
                            if (string.IsNullOrEmpty(path)) return;

                            // Children are picked by having a ChangeCommand, but their
                            // ChangeDataStoreCommand is the one run. Unlike
                            // ChangeDataStoreCommand, this goes over all children, including those
                            // hidden by the filter.
                            foreach (var layerElement in ChildrenCollection.Where(x => x.ChangeCommand != null))
                            {
                                //note path is passed as parameter
                                layerElement.ChangeDataStoreCommand.Execute(path);
                            }
                        },
                        (_) =>
                        {
                            // The command is enabled while at least one child has a change
                            // command.
                            return ChildrenCollection.Any(x => x.ChangeCommand != null);
                        });
                return _changeDataSourceCommand; 
            }
        }

        private ICommand _fixCommand;
        public override ICommand FixCommand
        {
            get
            {
                if (_fixCommand == null)
                    _fixCommand = new RelayCommand((_) =>
                    {
                        Statistics.StatisticsManager.IncreaseValue(Tool.Name, Statistics.StatisticsPropertyType.FixGroupElementExecuted);
                        foreach (var sublayer in ChildrenCollection.Where(x => x.FixCommand != null))
                        {
                            // Each child fix runs with false as its parameter, over all children
                            // whether or not they are filtered out.
                            sublayer.FixCommand.Execute(false);
                        }
                    },
                        (_) =>
                        {
                            return ChildrenCollection.Any(x => x.FixCommand != null);
                        });
                return _fixCommand;
            }
        }

        private ICommand _pastePathCommand;
        public override ICommand PastePathCommand
        {
            get
            {
                if (_pastePathCommand == null)
                    _pastePathCommand = new RelayCommand((_) =>
                    {
                        Statistics.StatisticsManager.IncreaseValue(Tool.Name, Statistics.StatisticsPropertyType.PastePathGroupElementExecuted);
                        foreach (var sublayer in ChildrenCollection.Where(x => x.PastePathCommand != null))
                        {
                            // As with fix, the parameter false goes to every child that has the
                            // command.
                            sublayer.PastePathCommand.Execute(false);
                        }
                    },
                        (_) =>
                        {
                            return ChildrenCollection.Any(x => x.PastePathCommand != null);
                        });
                return _pastePathCommand;
            }
        }

        private ICommand _resetCommand;
        public override ICommand ResetCommand
        {
            get
            {
                if (_resetCommand == null)
                    _resetCommand = new RelayCommand((_) =>
                    {
                        Statistics.StatisticsManager.IncreaseValue(Tool.Name, Statistics.StatisticsPropertyType.ResetGroupElementExecuted);
                        foreach (var sublayer in ChildrenCollection.Where(x => x.ResetCommand != null))
                        {
                            // Resets every child that has a reset command, including filtered-out
                            // ones.
                            sublayer.ResetCommand.Execute(false);
                        }
                    },
                        (_) =>
                        {
                            return ChildrenCollection.Any(x => x.ResetCommand != null);
                        });
                return _resetCommand;
            }
        }

        private ICommand _stopSearchingCommand;
        public override ICommand StopSearchingCommand
        {
            get
            {
                if (_stopSearchingCommand == null)
                    _stopSearchingCommand = new RelayCommand((a) =>
                    {
                        // The statistic is counted only when the parameter is the boolean true; a
                        // null or non-bool parameter skips it.
                        if (a is bool changed)
                        {
                            if (changed == true)
                            {
                                Statistics.StatisticsManager.IncreaseValue(Tool.Name, Statistics.StatisticsPropertyType.StopSearchingGroupElementExecuted);
                            }
                        }
                        // Exceptions from stopping the search are swallowed, so the command never
                        // fails toward the UI.
                        try
                        {
                            TocElement.StopSearching(); 
                        }
                        catch
                        { }
                    },
                        (_) =>
                        {
                            // Enablement looks at the children's commands even though the action
                            // runs on this group's own element.
                            return ChildrenCollection.Any(x => x.StopSearchingCommand != null);
                        });
                return _stopSearchingCommand;
            }
        }

        /// <summary>
        /// Adding a name that is already present, or removing one that is absent, changes nothing,
        /// so repeated calls keep the list free of duplicates.
        /// </summary>
        public void TogglePropertyFilter(string propertyName, bool enableFilter)
        {
            if (enableFilter)
            {
                if (!ChildrenFilterProperties.Contains(propertyName))
                    ChildrenFilterProperties.Add(propertyName);
            }
            else
            {
                if (ChildrenFilterProperties.Contains(propertyName))
                    ChildrenFilterProperties.Remove(propertyName);
            }

            // The same toggle is applied down the whole tree so every level filters on the same
            // properties.
            foreach (var subgroup in ChildrenCollection.OfType<DSMGroupElementVM>())
            {
                subgroup.TogglePropertyFilter(propertyName, enableFilter);
            }
        }

        public void ClearFilters()
        {
            // Clearing the live filtering properties stops automatic re-filtering on property
            // changes at this level; nested groups are cleared recursively.
            ChildrenFilterProperties.Clear();
            foreach (var subgroup in ChildrenCollection.OfType<DSMGroupElementVM>())
            {
                subgroup.ClearFilters();
            }
        }

        private bool? GetIsSelected()
        {
            //empty
            if (Children.IsEmpty) return _isSelected;

            // Invalid children are left out, so they neither block a true state nor produce a
            // mixed one.
            var childrenNotEmpty = ChildrenCollection.Where((DSMTocElementVM x) => x.IsValid).ToList();

            // all true
            if (childrenNotEmpty.All(child => child.IsSelected == true))
            {
                return true;
            }
            else
            {
                if (childrenNotEmpty.Any(child => child.IsSelected != false))
                {
                    return null; // some true
                }
                else
                {
                    return false; // all false
                }
            }
        }
        /// <summary>
        /// While false, child property notifications are ignored entirely; the IsSelected setter
        /// turns it back on after pushing its value to the children.
        /// </summary>
        private bool _updateFromChild;
        /// <summary>
        /// Only direct children are hooked; nested groups subscribe to their own children, so
        /// changes move up one level at a time.
        /// </summary>
        private void SubscribeOnChildrenEvents()
        {
            foreach (var child in ChildrenCollection)
            {
                child.PropertyChanged += OnChildElementPropertyChanged;
            }
        }
        /// <summary>
        /// Detaches the handlers so children no longer hold a reference back to this group through
        /// their events.
        /// </summary>
        public override void UnsubscribeFromChildrenEvents()
        {
            foreach (var child in ChildrenCollection)
            {
                child.PropertyChanged -= OnChildElementPropertyChanged;
            }
        }

        /// <summary>
        /// Recomputing only on IsSelected keeps the cached state in step with the children before
        /// it is re-raised.
        /// </summary>
        private void OnChildElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!_updateFromChild) return;

            //when setting model value SetValue of the tree view, which causes the handler to fire.
            //it will be an expensive event
            //when all the elements are changed (if a parent is set to checked then all the child elements)
            //are changed after and the event fires for each one, instead of the last one
            //therefore we should apply what was said about and skip this event when value is being set

            if (e.PropertyName == nameof(DSMTocElementVM.IsSelected))
                _isSelected = GetIsSelected();
            // Every child property name is re-raised on the group, so bindings on the group and
            // this group's own parent see the change and can recompute in turn.
            OnPropertyChanged(e.PropertyName);
        }
    }
}
