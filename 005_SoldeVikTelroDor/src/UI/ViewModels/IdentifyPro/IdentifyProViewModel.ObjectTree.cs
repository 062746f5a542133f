/*
 * Keeps the identify results tree in step with the map and the tool. It prunes result objects with
 * a three-way predicate, tests whether one result lies under another, and refreshes selection
 * state. It also adds a chosen result to the map and swaps the new item into the tree. Commands
 * that change state run only when NotIdentifying returns true, and they call it again when they
 * finish. Settings are copied from the model after the customizer has run, Dispose detaches the
 * model's identify event handlers, and IsIdentifiable decides recursively whether a layer or
 * container has anything to identify.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Controls;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.IdentifyPro;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using SoldeVik.TelroDor.Tools.Statistics;
using Map = ArcGIS.Desktop.Mapping.Map;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed partial class IdentifyProViewModel : BaseViewModel<IdentifyProTool>, IAvailabilityChecker, IDisposable
    {
        #region Protected Functions
        /// <summary>
        /// Walks the tree with a three-way predicate. Null leaves an object and its subtree alone,
        /// true removes the object, and false keeps it and recurses into its related objects if
        /// they have been loaded. Only entries whose model is MapMemberItem2 are visited, at every
        /// level.
        /// </summary>
        private void RemoveObjects(ObservableCollection<TocItemViewModel> tocItems, Func<IFeatureRecord, bool?> deleted)
        {
            // Takes a snapshot into an array, so removals made during the loop do not change the
            // sequence being walked.
            var identifyObjectViewModels =
                tocItems
                    .Where(x => x.Model is MapMemberItem2)
                    .SelectMany(x => x.Items)
                    .ToArray();

            for (var index = 0; index < identifyObjectViewModels.Length; index++)
            {
                var identifyObjectViewModel = identifyObjectViewModels[index];
                var del = deleted(identifyObjectViewModel.Model);
                if (!del.HasValue)
                {
                    continue;
                }

                if (del == true)
                {
                    RemoveObject(identifyObjectViewModel);
                    continue;
                }

                var children = identifyObjectViewModel.Relates;
                if (!children.IsValueProvided)
                {
                    continue;
                }

                RemoveObjects(children.Value, deleted);
            }
        }

        /// <summary>
        /// Returns true when obj is the ancestor itself or sits in any loaded Relates branch
        /// beneath it, searching depth-first; branches that are not loaded count as not containing
        /// it.
        /// </summary>
        private bool IsChildOf(IdentifyObjectViewModel obj, IdentifyObjectViewModel ancestor)
        {
            if (obj == null)
            {
                return false;
            }

            if (obj.Model == ancestor.Model)
            {
                return true;
            }

            var children = ancestor.Relates;
            if (!children.IsValueProvided)
            {
                return false;
            }

            return children.Value.SelectMany(x => x.Items).Any((x) => IsChildOf(obj, x));
        }

        public void UpdateSelection()
        {
            foreach (var obj in TocItemsCollection.SelectMany(tocItemViewModel => tocItemViewModel.Items))
            {
                obj.UpdateSelection();
            }
        }

        internal static void OnError(string message, Exception ex)
        {
            ex.Report(message);
        }

        internal async Task OnIdentifyAddTocItem(object item)
        {
            if (!this.NotIdentifying())
            {
                return;
            }

            try
            {
                // This early return is inside try, so the statistics commit in finally still runs.
                if (item is not TocItemViewModel layer)
                {
                    return;
                }

                StatisticsManager.IncreaseValue(this.ComponentName, StatisticsPropertyType.AddToMap);

                var tocItem = layer.Model;
                // These two item kinds are added to the map and kept in _oldTocItem, but they are
                // not swapped into the tree.
                if (tocItem is SealedFeatureClassItem ||
                    tocItem is SecondFeatureClassItem)
                {
                    _oldTocItem = tocItem;
                    await this.Model.AddToMapAsync(tocItem);
                    return;
                }

                var newTocItem = await this.Model.AddToMapAsync(tocItem);
                UpdateToc(tocItem, newTocItem, TocItemsCollection);
            }
            catch (Exception ex)
            {
                OnError(Resources.ExAddToTocItem, ex);
            }
            finally
            {
                StatisticsManager.CommitProperties(this.ComponentName);
                this.NotIdentifying();
            }
        }

        private async Task ApplyAttributes(AttributesViewModel attributesViewModel)
        {
            if (!this.NotIdentifying())
            {
                return;
            }

            if (attributesViewModel == null)
            {
                return;
            }

            await attributesViewModel.Apply();
            this.NotIdentifying();
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Runs the customizer first so the backing fields below take the customized model values.
        /// </summary>
        internal void LoadSettings()
        {
            ToolCustomizer.Apply(Model);
            _layoutDirection = Model.LayoutDirection;
            _useDisplayExpression = Model.UseDisplayExpression;
            _sortByName = Model.SortAscending;
            _hideLocation = Model.HideLocation;
        }

        #endregion

        #region Dispose
        /// <summary>
        /// The isDisposed flag makes repeat calls do nothing, so the handlers are detached at most
        /// once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }

            if (disposing)
            {
                Model.Identifying -= OnIdentifying;
                Model.IdentifyCompleted -= OnIdentifyCompleted;
            }
            isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion

        /// <summary>
        /// A container counts when any nested item does, so an empty container gives false; any
        /// other item must be a visible BasicFeatureLayerItem2.
        /// </summary>
        internal static bool IsIdentifiable(IFeatureItem item)
        {
            return item switch
            {
                ILayerContainer2 container => container.Layers.Any(IsIdentifiable),
                _ => item is BasicFeatureLayerItem2 layer && layer.IsVisible
            };
        }
    }
}
