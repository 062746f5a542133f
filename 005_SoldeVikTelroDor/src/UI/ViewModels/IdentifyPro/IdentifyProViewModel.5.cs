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

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed partial class IdentifyProViewModel : BaseViewModel<IdentifyProTool>, IAvailabilityChecker, IDisposable
    {
        #region Protected Functions
        private void RemoveObjects(ObservableCollection<TocItemViewModel> tocItems, Func<IFeatureRecord, bool?> deleted)
        {
            var identifyObjectViewModels =
                tocItems
                    .Where(x => x.Model is MapMemberItem2)
                    .SelectMany(x => x.GetIdentifyObjects())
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
                    RemoveObject(this, identifyObjectViewModel, GetParent(this, RootItems, identifyObjectViewModel));
                    continue;
                }

                var children = identifyObjectViewModel.Children;
                if (!children.HasValue)
                {
                    continue;
                }

                RemoveObjects(children.Value, deleted);
            }
        }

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

            var children = ancestor.Children;
            if (!children.HasValue)
            {
                return false;
            }

            return children.Value.SelectMany(x => x.GetIdentifyObjects()).Any((x) => IsChildOf(obj, x));
        }

        public void UpdateSelection()
        {
            foreach (var obj in Identified.SelectMany(tocItemViewModel => tocItemViewModel.GetIdentifyObjects()))
            {
                obj.UpdateSelection();
            }
        }

        internal static void OnError(string message, Exception ex)
        {
            Growl.Current.Error(message, Resources.ErrorTitle);
            Enemigo.Exception(ex, message);
        }

        internal async Task OnIdentifyAddTocItem(object item)
        {
            if (!this.NotIdentifying())
            {
                return;
            }

            try
            {
                if (item is not TocItemViewModel layer)
                {
                    return;
                }

                StatisticsCollector.RecordStart(this.ComponentName, StatisticsPropertyType.AddToMap);

                var tocItem = layer.Model;
                if (tocItem is SealedFeatureClassItem ||
                    tocItem is SecondFeatureClassItem)
                {
                    _oldTocItem = tocItem;
                    await IdentifyLayerGetTocItem(this.Model, tocItem);
                    return;
                }

                var newTocItem = await IdentifyLayerGetTocItem(this.Model, tocItem);
                ReplaceItem(this, tocItem, newTocItem, Identified);
            }
            catch (Exception ex)
            {
                OnError(Resources.ExAddToTocItem, ex);
            }
            finally
            {
                StatisticsCollector.RecordEnd(this.ComponentName, false);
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

            await attributesViewModel.ApplyAsync();
            this.NotIdentifying();
        }

        private async Task ApplyGeometry(GeometryViewModel geometryViewModel)
        {
            if (!this.NotIdentifying())
            {
                return;
            }

            if (geometryViewModel == null)
            {
                return;
            }

            await geometryViewModel.ApplyAsync();
            this.NotIdentifying();
        }
        #endregion

        #region Public Functions

        internal void LoadSettings()
        {
            Model.LoadSettings();
            _layoutDirection = Model.LayoutDirection();
            _useDisplayExpression = Model.UseDisplayExpression();
            _sortByName = Model.SortByName();
            _hideLocation = Model.HideLocation();
        }

        #endregion

        #region Dispose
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

        internal static bool IsIdentifiable(IFeatureItem item)
        {
            return item switch
            {
                ILayerContainer2 container => container.Layers.Any(IsIdentifiable),
                _ => item.IsVisible && item is BasicFeatureLayerItem2
            };
        }
    }
}
