/*
 * Builds a tree of map layers for scale management and runs bulk operations over it. The async
 * Initialize loads the map's layers, filters them through TocElement.FilterTocItem and wraps each
 * one in a TocElement, keeping the list as the root level. A WPF collection view is then built
 * over a copy of that list. Every other operation walks the roots and each element's
 * SourceChildren recursively. Initialize(kind), the highlighting methods, Save and Dispose all
 * read that root list, so the async Initialize has to run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ScaleManager;

namespace SoldeVik.TelroDor.UI.ViewModels.MapScaleManager
{
    public sealed class TocViewModel : BaseViewModel, IDisposable
    {
        static TocViewModel()
        {
            // Item1 is the minimum-bound kind and Item2 the maximum-bound kind, as
            // SetBoundDefaultKind applies them. For example, ClosedMaximumOpenedMinimum gives
            // minimum SpecifiedOpened and maximum SpecifiedClosed.
            var table = new Dictionary<ScaleRangeBoundDefaultKind, Tuple<ScaleRangeBoundKind, ScaleRangeBoundKind>>();
            table[ScaleRangeBoundDefaultKind.ClosedMaximumClosedMinimum] = Tuple.Create(ScaleRangeBoundKind.SpecifiedClosed, ScaleRangeBoundKind.SpecifiedClosed);
            table[ScaleRangeBoundDefaultKind.ClosedMaximumOpenedMinimum] = Tuple.Create(ScaleRangeBoundKind.SpecifiedOpened, ScaleRangeBoundKind.SpecifiedClosed);
            table[ScaleRangeBoundDefaultKind.OpenedMaximumClosedMinimum] = Tuple.Create(ScaleRangeBoundKind.SpecifiedClosed, ScaleRangeBoundKind.SpecifiedOpened);

            BoundDefaultKinds = table;
        }

        private static readonly Dictionary<ScaleRangeBoundDefaultKind, Tuple<ScaleRangeBoundKind, ScaleRangeBoundKind>> BoundDefaultKinds;

        private IEnumerable<TocElement> _sourceTocElements;

        private bool _disposed;

        public TocViewModel()
        {
        }

        public ICollectionView Elements { get; private set; }

        /// <summary>
        /// Lazy query that is re-evaluated on each enumeration. It looks only at root elements and
        /// wraps each one that reports any change.
        /// </summary>
        public IEnumerable<IMapScaleManagerChange> Changes =>
            _sourceTocElements
                .Where(element => element.Changes.Any())
                .Select(element => new TocElementChange(element));

        public IEnumerable<SnappingPoint> SnappingPoints => _sourceTocElements.SelectMany(e => e.SnappingPoints);

        public async Task Initialize(IMap map, IScaleRange globalScaleRange)
        {
            var layers = map == null ? null : await map.Layers.ToList();
            _sourceTocElements = layers?.Where(x => x != null)
                .Where(TocElement.FilterTocItem)
                .Select(x => new TocElement(x, globalScaleRange, null));

            // Materializing here makes the TocElements get constructed once. Without it, each
            // enumeration of the deferred query would create new elements and lose their state.
            _sourceTocElements = (_sourceTocElements ?? Enumerable.Empty<TocElement>()).ToList();

            Elements = CollectionViewSource.GetDefaultView(_sourceTocElements.ToList());
        }

        public void Initialize(ScaleRangeBoundDefaultKind kind)
        {
            if (!Enum.IsDefined(typeof(ScaleRangeBoundDefaultKind), kind))
            {
                throw new ArgumentOutOfRangeException(nameof(kind), $"'{kind}' is out of defind.");
            }

            // Order matters here: open bounds are fitted to parents first, then the default bound
            // kinds are set, and only then is every element, nested ones included, initialized.
            this.FitOpenBoundsToParent();

            this.SetBoundDefaultKind(kind);

            foreach (var element in this.FlattenTocElements)
            {
                element.Initialize();
            }
        }

        public void SetBoundDefaultKind(ScaleRangeBoundDefaultKind kind)
        {
            if (!Enum.IsDefined(typeof(ScaleRangeBoundDefaultKind), kind))
            {
                throw new ArgumentOutOfRangeException(nameof(kind), $"'{kind}' is out of defind.");
            }

            // Any kind missing from the table falls back to closed minimum and closed maximum.
            if (!BoundDefaultKinds.TryGetValue(kind, out var bounds))
            {
                bounds = Tuple.Create(ScaleRangeBoundKind.SpecifiedClosed, ScaleRangeBoundKind.SpecifiedClosed);
            }

            foreach (var element in this.FlattenTocElements)
            {
                element.MinimumScaleDefaultKind = bounds.Item1;
                element.MaximumScaleDefaultKind = bounds.Item2;
            }
        }

        public IEnumerable<TocElement> FlattenTocElements => GetFlattenTocElements(_sourceTocElements);

        /// <summary>
        /// Lazily yields a whole level before any descendants, then each element's subtree in turn.
        /// For roots A and B, where A has child a1, the order is A, B, a1.
        /// </summary>
        private IEnumerable<TocElement> GetFlattenTocElements(IEnumerable<TocElement> tocElements)
            => tocElements.Concat(tocElements.SelectMany(e => GetFlattenTocElements(e.SourceChildren)));

        public void HighlightAll() => this.HighlightAll(_sourceTocElements);

        private void HighlightAll(IEnumerable<TocElement> tocElements)
        {
            if (tocElements == null)
            {
                return;
            }

            foreach (var tocElement in tocElements)
            {
                tocElement.IsHighlighted = true;

                HighlightAll(tocElement.SourceChildren);
            }
        }

        public void ChangeHighlightingByScale(double scale) => this.ChangeHighlightingByScale(_sourceTocElements, scale);

        /// <summary>
        /// The element itself is updated first. If it ends up unhighlighted, its whole subtree is
        /// switched off without checking the scale. Otherwise its children are evaluated against
        /// the scale.
        /// </summary>
        public void ChangeHighlightingByScale(TocElement tocElement, double scale)
        {
            if (tocElement == null)
            {
                throw new ArgumentNullException(nameof(tocElement));
            }

            var tocElements = tocElement.SourceChildren;

            tocElement.UpdateHighlightingByScale(scale);

            if (!tocElement.IsHighlighted)
            {
                this.ChangeHighlighting(tocElements, false);
            }
            else
            {
                this.ChangeHighlightingByScale(tocElements, scale);
            }
        }

        /// <summary>
        /// Same rule applied to each element of a level. Subtrees under an unhighlighted element
        /// are forced off rather than tested.
        /// </summary>
        private void ChangeHighlightingByScale(IEnumerable<TocElement> tocElements, double scale)
        {
            if (tocElements == null)
            {
                return;
            }

            foreach (var tocElement in tocElements)
            {
                tocElement.UpdateHighlightingByScale(scale);

                var childTocElements = tocElement.SourceChildren;

                if (!tocElement.IsHighlighted)
                {
                    this.ChangeHighlighting(childTocElements, false);
                }
                else
                {
                    this.ChangeHighlightingByScale(childTocElements, scale);
                }
            }
        }

        private void ChangeHighlighting(IEnumerable<TocElement> tocElements, bool isHighlighted)
        {
            if (tocElements == null)
            {
                return;
            }

            foreach (var tocElement in tocElements)
            {
                tocElement.IsHighlighted = isHighlighted;

                this.ChangeHighlighting(tocElement.SourceChildren, isHighlighted);
            }
        }

        public void ExpandTocElementsToSpecifiedScaleRanges() => this.ExpandTocElementsToSpecifiedScaleRanges(_sourceTocElements);

        /// <summary>
        /// Leaves are always collapsed. A parent is expanded when any descendant has a specified
        /// minimum or maximum scale. Recursion continues into the children either way, so nested
        /// parents get the same rule.
        /// </summary>
        private void ExpandTocElementsToSpecifiedScaleRanges(IEnumerable<TocElement> tocElements)
        {
            if (tocElements == null)
            {
                return;
            }

            foreach (var tocElement in tocElements)
            {
                var childTocElements = tocElement.SourceChildren;
                if (!childTocElements.Any())
                {
                    tocElement.IsExpanded = false;
                    continue;
                }

                tocElement.IsExpanded = this.ContainsTocElementWithSpecifiedScaleRange(childTocElements);
                ExpandTocElementsToSpecifiedScaleRanges(childTocElements);
            }
        }

        /// <summary>
        /// Depth-first search that returns on the first element whose minimum or maximum scale is
        /// specified. It returns false for null or empty input.
        /// </summary>
        private bool ContainsTocElementWithSpecifiedScaleRange(IEnumerable<TocElement> tocElements)
        {
            if (tocElements == null)
            {
                return false;
            }

            foreach (var tocElement in tocElements)
            {
                if (MapScaleManagerTool.IsScaleSpecified(tocElement.MinimumScale) || MapScaleManagerTool.IsScaleSpecified(tocElement.MaximumScale))
                {
                    return true;
                }

                if (this.ContainsTocElementWithSpecifiedScaleRange(tocElement.SourceChildren))
                {
                    return true;
                }
            }

            return false;
        }

        public void FitOpenBoundsToParent() => this.FitOpenBoundsToParent(_sourceTocElements);

        /// <summary>
        /// Each element is fitted before its children are visited.
        /// </summary>
        private void FitOpenBoundsToParent(IEnumerable<TocElement> tocElements)
        {
            if (tocElements == null)
            {
                return;
            }

            foreach (var tocElement in tocElements)
            {
                tocElement.FitUnspecifiedScalesToParent();

                this.FitOpenBoundsToParent(tocElement.SourceChildren);
            }
        }

        /// <summary>
        /// Saves root elements one after another, awaiting each in turn. The non-short-circuiting
        /// |= means every element is saved even after an earlier one reports a change. The result
        /// is true if any save reported a change, and false for an empty list.
        /// </summary>
        public async Task<bool> Save()
        {
            var hasChanged = false;

            foreach (var tocElement in _sourceTocElements)
            {
                hasChanged |= await tocElement.Save();
            }

            return hasChanged;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed flag makes repeated calls a no-op. Only root elements are disposed
        /// directly.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                foreach (var element in _sourceTocElements)
                {
                    element.Dispose();
                }
            }

            _disposed = true;
        }
    }
}
