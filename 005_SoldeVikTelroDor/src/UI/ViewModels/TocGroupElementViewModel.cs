/*
 * Represents a group node in a table-of-contents tree, whose child view models are built lazily
 * from its layer source. Each layer passing the filter goes through the factory, which receives
 * the same filter, the same selectability flag and this node as parent. The group's selection is a
 * tri-state derived from its children, and setting it cascades down to every child.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class TocGroupElementViewModel : TocElementViewModel
    {
        public TocGroupElementViewModel(ILayerSource<ILayer> tocItem, TocElementViewModel parent, Func<IMapNode, Func<IMapNode, bool>, bool, TocElementViewModel, TocElementViewModel> factoryFunc,
            Func<IMapNode, bool> filterFunc = null, bool canSelectGroup = false)
            : base((IMapNode)tocItem, parent)
        {
            Children = WrapperFactory.Wrap(
                AsyncSequenceHelpers.Select(
                    AsyncSequenceHelpers.Where(tocItem, layer => filterFunc == null || filterFunc(layer)),
                    layer => factoryFunc(layer, filterFunc, canSelectGroup, this)));
            IsSelectable = canSelectGroup;
            IsSelected = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<bool?>(async () =>
            {
                var children = (await Children.LoadTask).ToList();
                // A group with no children reports unselected, not indeterminate.
                if (children.Count <= 0)
                    return false;
                var selected = await Internal.TaskExtensions.WhenAllResults(children.Select(x2 => x2.IsSelected.ValueAsync));
                // Tri-state rollup: for example, [true, false] gives null, [null] gives null, and
                // [false, false] gives false.
                return selected.All(s => s == true) ? true
                    : selected.Any(s => s != false) ? default(bool?)
                    : false;
            }, false);
        }
        public override bool IsSelectable { get; }
        public override AsyncProperties.AsyncProperty<bool?> IsSelected { get; }
        public AsyncLoadedCollection<TocElementViewModel> Children { get; }
        public override bool HasIcon => TocItem is TocAnnotationItem;
        public override async Task SetIsSelected(bool value, bool notifyParent = true)
        {
            foreach (var child in await Children.LoadTask)
            {
                // Children are told not to notify their parent, so the group recomputes its own
                // state once after the loop rather than once per child.
                await child.SetIsSelected(value, notifyParent: false);
            }
            UpdateIsSelected(notifyParent);
        }
    }
}
