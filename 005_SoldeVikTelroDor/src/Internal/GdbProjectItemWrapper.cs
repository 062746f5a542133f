/*
 * Decides whether catalog items may be pasted or dropped onto a geodatabase project item in ArcGIS
 * Pro, and carries out those operations by handing each item to a handler. Every decision works on
 * type strings: Slot167.GetItemType turns the destination and each item into a string, and IsMatch
 * calls on several matcher objects compare it with fixed tags. CanPaste picks a helper from the
 * destination's type, and that helper checks every item against an allow list chosen by a finer
 * destination type. CanDrop and DropAsync follow the same idea with their own tags. Paste and
 * DropAsync process items one at a time in array order and stop at the first failure.
 */
using System.Threading.Tasks;
using ArcGIS.Desktop.Catalog;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.SmartCatalog;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Serves as both the catalog wrapper for a geodatabase project item and its paste and drop
    /// handler, so the checks and the actions sit on one object. The Can methods only inspect types
    /// and change no state.
    /// </summary>
    internal sealed class GdbProjectItemWrapper : ItemWrapper, ICatalogPaster
    {
        /// <summary>
        /// Typed reference to the wrapped geodatabase item, the same object that is passed to the
        /// base constructor.
        /// </summary>
        private readonly GDBProjectItem item;

        /// <summary>
        /// The parent defaults to null, so callers may leave it out; both values go to the
        /// ItemWrapper base.
        /// </summary>
        public GdbProjectItemWrapper(GDBProjectItem item, ItemWrapper parent = default)
            : base(item, parent)
        {
            this.item = item;
        }

        /// <summary>
        /// Reports no properties, so ShowProperties below does nothing except complete.
        /// </summary>
        public override bool HasProperties => false;

        /// <summary>
        /// Returns an already completed task (a Task&lt;bool&gt; holding true, exposed as a plain
        /// Task), so awaiting callers continue at once and no dialog or work runs.
        /// </summary>
        public override Task ShowProperties()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Returns true only when the destination falls into one of the recognised categories and
        /// every item passes that category's rules. The helper chosen depends only on the
        /// destination type, which is checked in a fixed order.
        /// </summary>
        public bool CanPaste(ItemWrapper[] items, ItemWrapper destination)
        {
            // Rejects a null or empty item array, a null destination, and any destination that
            // PasteTargetFilter excludes before any type lookup. The helpers below can therefore
            // assume at least one item and a non-null destination.
            if (items == default || items.Length == 0 || destination == default || PasteTargetFilter.IsExcluded(destination))
            {
                return false;
            }

            // The destination type is read once here to pick a branch. The helpers call
            // GetItemType on the destination again inside their loops.
            var type = Slot167.GetItemType(destination);

            // Branches are tried from top to bottom and the first match wins. If a type string
            // matched two of these tags, only the earlier helper would decide, so reordering these
            // checks can change results.
            if (SingletonHolder1655.IsMatch(type, "<unreadable-1>"))
            {
                return CanPasteFolder(items, destination);
            }

            if (SingletonHolder1655.IsMatch(type, "<unreadable-2>"))
            {
                return CanPasteDataset(items, destination);
            }

            if (SingletonHolder1655.IsMatch(type, "<unreadable-3>"))
            {
                return CanPasteFeatureClass(items, destination);
            }

            if (SingletonHolder1655.IsMatch(type, "<unreadable-4>"))
            {
                return CanPasteTable(items, destination);
            }

            if (SingletonHolder1655.IsMatch(type, "<unreadable-5>"))
            {
                return CanPasteShapefilesFolder(items, destination);
            }

            // This last category uses no helper: every item must match one of four tags, and a
            // single item that matches none rejects the whole paste. Example: with three items
            // where the second matches none of the four, the loop returns false at index 1 and the
            // third item is never examined.
            if (SingletonHolder2835.IsMatch(type, "<unreadable-6>"))
            {
                for (var i = 0; i < items.Length; i++)
                {
                    var itemType = Slot167.GetItemType(items[i]);

                    if (!SingletonHolder2835.IsMatch(itemType, "<unreadable-7>") &&
                        !SingletonHolder2835.IsMatch(itemType, "<unreadable-8>") &&
                        !SingletonHolder2835.IsMatch(itemType, "<unreadable-9>") &&
                        !SingletonHolder2835.IsMatch(itemType, "<unreadable-10>"))
                    {
                        return false;
                    }
                }

                return true;
            }

            // A destination type that matches none of the six categories cannot receive a paste.
            return false;
        }

        /// <summary>
        /// Pattern shared by the helpers: result starts false and becomes true only after some item
        /// passes a check, so the method returns true when at least one item was checked and none
        /// failed. Each item is checked against one of two allow lists, depending on the finer
        /// destination type. When the destination matches neither, every item is skipped and the
        /// result stays false.
        /// </summary>
        private bool CanPasteFolder(ItemWrapper[] items, ItemWrapper destination)
        {
            // Stays false unless an item is actually checked, so a loop that skips every item
            // refuses the paste instead of allowing it.
            var result = false;

            foreach (var item in items)
            {
                var type = Slot167.GetItemType(item);

                // First destination sub-kind: the item must match this longer allow list, which
                // combines IsCommonType with many single tags. Any item that matches none of them
                // rejects the whole selection.
                if (SingletonHolder2835.IsMatch(Slot167.GetItemType(destination), "<unreadable-11>"))
                {
                    if (!SingletonHolder2835.IsMatch(type, "<unreadable-12>") &&
                        !IsCommonType(type) &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-13>") &&
                        !Slot168.IsMatch(type, "<unreadable-14>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-15>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-16>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-17>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-18>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-19>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-20>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-21>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-22>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-23>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-24>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-25>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-26>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-27>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-28>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-29>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-30>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-31>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-32>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-33>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-34>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-35>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-36>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-37>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-38>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-39>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-40>"))
                    {
                        return false;
                    }

                    // The continue skips the second sub-kind test, so an item is never checked
                    // against both lists.
                    result = true;
                    continue;
                }

                // When the destination matches neither sub-kind, this item is passed over without
                // affecting result.
                if (!SingletonHolder2835.IsMatch(Slot167.GetItemType(destination), "<unreadable-12>"))
                {
                    continue;
                }

                // Allow list for the second sub-kind. It overlaps the first list but differs in
                // several tags, so an item type accepted under one sub-kind may be refused under
                // the other. A failing item returns false at once, even if earlier items passed.
                if (!Slot168.IsMatch(type, "<unreadable-14>") &&
                    !IsCommonType(type) &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-15>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-41>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-42>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-43>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-20>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-19>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-22>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-23>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-24>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-25>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-26>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-27>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-28>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-29>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-30>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-44>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-10>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-45>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-46>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-47>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-33>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-34>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-35>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-36>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-37>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-38>"))
                {
                    return false;
                }

                // Reached only after the item matched an allowed tag. Example: with items A and B,
                // A passing and B failing gives false, and both passing gives true.
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Has the same two-branch structure as CanPasteFolder, with its own destination sub-kinds
        /// and allow lists. It returns false when the destination matches neither sub-kind, because
        /// every item is then skipped.
        /// </summary>
        private bool CanPasteDataset(ItemWrapper[] items, ItemWrapper destination)
        {
            var result = false;

            foreach (var item in items)
            {
                var type = Slot167.GetItemType(item);

                // First sub-kind: the item's type must match an entry in this list, or the whole
                // paste is refused.
                if (SingletonHolder2835.IsMatch(Slot167.GetItemType(destination), "<unreadable-48>"))
                {
                    if (!SingletonHolder2835.IsMatch(type, "<unreadable-49>") &&
                        !IsCommonType(type) &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-50>") &&
                        !Slot168.IsMatch(type, "<unreadable-51>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-52>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-53>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-54>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-55>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-56>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-57>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-58>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-59>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-60>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-61>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-62>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-63>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-64>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-65>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-66>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-67>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-68>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-69>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-70>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-71>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-72>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-73>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-74>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-75>"))
                    {
                        return false;
                    }

                    result = true;
                    continue;
                }

                // Items are skipped when the destination is neither of the two sub-kinds this
                // helper recognises.
                if (!SingletonHolder2835.IsMatch(Slot167.GetItemType(destination), "<unreadable-49>"))
                {
                    continue;
                }

                // Second sub-kind: a different mix of IsCommonType and single tags. One failing
                // item returns false immediately.
                if (!Slot168.IsMatch(type, "<unreadable-51>") &&
                    !IsCommonType(type) &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-52>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-76>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-77>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-78>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-79>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-57>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-58>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-59>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-60>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-61>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-62>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-63>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-64>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-65>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-80>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-81>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-82>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-83>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-69>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-70>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-71>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-72>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-73>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-74>"))
                {
                    return false;
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Recognises only one destination sub-kind. For any other destination every item is
        /// skipped and the method returns false. Otherwise each item must match one of fifteen
        /// tags, tested through two different matcher objects.
        /// </summary>
        private bool CanPasteFeatureClass(ItemWrapper[] items, ItemWrapper destination)
        {
            var result = false;

            foreach (var item in items)
            {
                var type = Slot167.GetItemType(item);

                // This test takes the destination as input, not the item.
                if (!SingletonHolder2835.IsMatch(Slot167.GetItemType(destination), "<unreadable-84>"))
                {
                    continue;
                }

                if (!SingletonHolder2835.IsMatch(type, "<unreadable-85>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-86>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-87>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-88>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-89>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-90>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-91>") &&
                    !Slot168.IsMatch(type, "<unreadable-92>") &&
                    !Slot168.IsMatch(type, "<unreadable-93>") &&
                    !Slot168.IsMatch(type, "<unreadable-94>") &&
                    !Slot168.IsMatch(type, "<unreadable-95>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-96>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-97>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-98>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-99>"))
                {
                    return false;
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Has the same two-branch structure as CanPasteFolder. Its lists draw on three matcher
        /// objects, including StaticInstanceHolder400, and do not use IsCommonType.
        /// </summary>
        private bool CanPasteTable(ItemWrapper[] items, ItemWrapper destination)
        {
            var result = false;

            foreach (var item in items)
            {
                var type = Slot167.GetItemType(item);

                // The first sub-kind accepts twelve tags. An item that matches none of them
                // rejects the paste.
                if (SingletonHolder2835.IsMatch(Slot167.GetItemType(destination), "<unreadable-100>"))
                {
                    if (!SingletonHolder2835.IsMatch(type, "<unreadable-101>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-102>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-103>") &&
                        !StaticInstanceHolder400.IsMatch(type, "<unreadable-104>") &&
                        !Slot168.IsMatch(type, "<unreadable-105>") &&
                        !Slot168.IsMatch(type, "<unreadable-106>") &&
                        !Slot168.IsMatch(type, "<unreadable-107>") &&
                        !Slot168.IsMatch(type, "<unreadable-108>") &&
                        !Slot168.IsMatch(type, "<unreadable-109>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-110>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-111>") &&
                        !SingletonHolder2835.IsMatch(type, "<unreadable-112>"))
                    {
                        return false;
                    }

                    result = true;
                    continue;
                }

                // The second sub-kind accepts nine tags, six of which also appear in the first
                // list.
                if (!SingletonHolder2835.IsMatch(Slot167.GetItemType(destination), "<unreadable-101>"))
                {
                    continue;
                }

                if (!Slot168.IsMatch(type, "<unreadable-107>") &&
                    !Slot168.IsMatch(type, "<unreadable-108>") &&
                    !Slot168.IsMatch(type, "<unreadable-109>") &&
                    !StaticInstanceHolder400.IsMatch(type, "<unreadable-104>") &&
                    !Slot168.IsMatch(type, "<unreadable-105>") &&
                    !Slot168.IsMatch(type, "<unreadable-106>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-113>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-114>") &&
                    !SingletonHolder2835.IsMatch(type, "<unreadable-115>"))
                {
                    return false;
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// The simplest helper: for its one recognised destination sub-kind, each item must match a
        /// single tag. A mixed selection is refused as soon as an item that does not match appears,
        /// and any other destination yields false.
        /// </summary>
        private bool CanPasteShapefilesFolder(ItemWrapper[] items, ItemWrapper destination)
        {
            var result = false;

            foreach (var item in items)
            {
                var type = Slot167.GetItemType(item);

                if (!SingletonHolder2835.IsMatch(Slot167.GetItemType(destination), "<unreadable-116>"))
                {
                    continue;
                }

                // Example: items [matching, other] return false on the second item, while
                // [matching, matching] return true.
                if (!SingletonHolder2835.IsMatch(type, "<unreadable-117>"))
                {
                    return false;
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Tag group shared by the folder and dataset helpers. It is true if the type matches any
        /// of the four tags; the first is tested through Slot168 and the others through
        /// SingletonHolder2835. A change here affects all four allow lists that call it.
        /// </summary>
        private bool IsCommonType(string type)
        {
            return Slot168.IsMatch(type, "<unreadable-118>") ||
                SingletonHolder2835.IsMatch(type, "<unreadable-119>") ||
                SingletonHolder2835.IsMatch(type, "<unreadable-120>") ||
                SingletonHolder2835.IsMatch(type, "<unreadable-121>");
        }

        #region Items Pasting

        /// <summary>
        /// Pastes items one after another in array order and awaits each before starting the next.
        /// It returns true for an empty array, and a null array throws at the foreach. CanPaste is
        /// not called here.
        /// </summary>
        public async Task<bool> Paste(ItemWrapper[] items, ItemWrapper destination, ICancelTracker cancelTracker)
        {
            foreach (var item in items)
            {
                // The first false stops the loop, so later items are not pasted. Items already
                // pasted stay as they are, because nothing here reverses them. The cancel tracker
                // is passed unchanged to each call.
                if (!await ItemPasteHandler.PasteAsync(item, destination, cancelTracker))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion Items Pasting

        /// <summary>
        /// Accepts a drop only if the target passes two separate tests and every item matches one
        /// of three tags. Unlike CanPaste, it uses no per-category helpers.
        /// </summary>
        public bool CanDrop(ItemWrapper[] items, ItemWrapper target)
        {
            // Uses the same guards as CanPaste: null or empty items, a null target, or an excluded
            // target refuse the drop.
            if (items == default || items.Length == 0 || target == default || PasteTargetFilter.IsExcluded(target))
            {
                return false;
            }

            var targetType = Slot167.GetItemType(target);

            // First target test: the type must match one of five tags.
            if (!SingletonHolder1655.IsMatch(targetType, "<unreadable-122>") &&
                !SingletonHolder1655.IsMatch(targetType, "<unreadable-123>") &&
                !SingletonHolder1655.IsMatch(targetType, "<unreadable-124>") &&
                !SingletonHolder1655.IsMatch(targetType, "<unreadable-125>") &&
                !SingletonHolder1655.IsMatch(targetType, "<unreadable-126>"))
            {
                return false;
            }

            // Second target test, applied as well as the first: the type must also match one of
            // these two tags. A target that passes only the first test is still refused.
            if (!Slot168.IsMatch(targetType, "<unreadable-127>") &&
                !Slot168.IsMatch(targetType, "<unreadable-128>"))
            {
                return false;
            }

            // A single item outside the three accepted tags refuses the whole drop.
            foreach (var item in items)
            {
                var type = Slot167.GetItemType(item);

                if (!Slot168.IsMatch(type, "<unreadable-129>") &&
                    !StaticInstanceHolder400.IsMatch(type, "<unreadable-127>") &&
                    !Slot168.IsMatch(type, "<unreadable-130>"))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Drops items in order and picks a handler by each item's type. It does not call CanDrop
        /// and has no null guard, so a null array throws at the foreach.
        /// </summary>
        public async Task<bool> DropAsync(ItemWrapper[] items, ItemWrapper target, ICancelTracker cancelTracker)
        {
            foreach (var item in items)
            {
                var type = Slot167.GetItemType(item);

                // Items matching either of these two tags go to PrimaryDropHandler. Because this
                // test runs first, an item matching both groups is never sent to
                // SecondaryDropHandler.
                if (Slot168.IsMatch(type, "<unreadable-131>") ||
                    Slot168.IsMatch(type, "<unreadable-132>"))
                {
                    if (!await PrimaryDropHandler.DropAsync(item, target, cancelTracker))
                    {
                        return false;
                    }
                }
                else if (StaticInstanceHolder400.IsMatch(type, "<unreadable-133>"))
                {
                    // Reached only when the primary tags did not match. A false result here also
                    // ends the loop.
                    if (!await SecondaryDropHandler.DropAsync(item, target, cancelTracker))
                    {
                        return false;
                    }
                }
            }

            // Items matching neither group fall through both branches and are skipped. The result
            // is true when every handled item succeeded, including when all items were skipped or
            // the array was empty.
            return true;
        }
    }
}
