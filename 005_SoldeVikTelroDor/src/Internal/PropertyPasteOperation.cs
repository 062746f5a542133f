/*
 * Applies a collection of copied map properties to layers and standalone tables as one undoable
 * operation, and restores them on undo. DoAsync runs on the queued task thread. It pushes an
 * EmptyOperation marker onto the active map's undo stack and pastes every applicable property into
 * each member found in the active map. Then it removes the undo entries added above the marker,
 * and the marker itself. Each successful paste stores a clone per member in pastedProperties, and
 * UndoAsync restores from those clones. Members come from AddMember or, if none were added, from
 * unwrapping the constructor's layers.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Holds the source properties, the target members and the per-member record of what was
    /// pasted; that record is the only state undo reads.
    /// </summary>
    internal sealed class PropertyPasteOperation : Operation
    {
        // Simple mapping from property type to stat type
        private static readonly Dictionary<Type, StatisticsPropertyType> statisticTypes = new Dictionary<Type, StatisticsPropertyType>
        {
            { typeof(BrightnessAdjustmentTool), StatisticsPropertyType.BrightnessPropertyPasted },
            { typeof(ContrastAdjustmentTool), StatisticsPropertyType.ContrastPropertyPasted },
            { typeof(DefinitionQueryFilter), StatisticsPropertyType.DefinitionQueryPropertyPasted },
            { typeof(EditableLayerFilter), StatisticsPropertyType.EditablePropertyPasted },
            { typeof(ElevationSettingsAction), StatisticsPropertyType.ElevationPropertyPasted },
            { typeof(FieldAliasSettings), StatisticsPropertyType.FieldAliasesPropertyPasted },
            { typeof(FieldNumberFormatSettings), StatisticsPropertyType.FieldNumberFormatsPropertyPasted },
            { typeof(TableFieldOrder), StatisticsPropertyType.FieldOrderPropertyPasted },
            { typeof(TableFieldVisibility), StatisticsPropertyType.FieldVisibilityPropertyPasted },
            { typeof(LabelingTool), StatisticsPropertyType.LabelsPropertyPasted },
            { typeof(NamedSetting), StatisticsPropertyType.NamePropertyPasted },
            { typeof(PopupInfoSetting), StatisticsPropertyType.PopupInfoPropertyPasted },
            { typeof(RefreshRateSetting), StatisticsPropertyType.RefreshRatePropertyPasted },
            { typeof(ResamplingTypeOption), StatisticsPropertyType.ResamplingTypePropertyPasted },
            { typeof(ScaleRangeOption), StatisticsPropertyType.ScaleRangePropertyPasted },
            { typeof(ScaleSymbolOption), StatisticsPropertyType.ScaleSymbolsPropertyPasted },
            { typeof(SelectableLayerOption), StatisticsPropertyType.SelectablePropertyPasted },
            { typeof(SymbologyTemplate), StatisticsPropertyType.SymbologyPropertyPasted },
            { typeof(RasterLayerSymbology), StatisticsPropertyType.SymbologyPropertyPasted },
            { typeof(MosaicSymbologyHandler), StatisticsPropertyType.SymbologyPropertyPasted },
            { typeof(ShowMapTipsOption), StatisticsPropertyType.ShowMapTipsPropertyPasted },
            { typeof(ShowMapPopupsOption), StatisticsPropertyType.ShowPopupsPropertyPasted },
            { typeof(LayerTimeEditor), StatisticsPropertyType.TimePropertyPasted },
            { typeof(TransparencyLayerOption), StatisticsPropertyType.TransparencyPropertyPasted },
            { typeof(VisibilityLayerOption), StatisticsPropertyType.VisibilityPropertyPasted }
        };

        internal static class OperationCategory
        {
            /// <summary>
            /// Exposed through the Category override so that all paste operations report the same
            /// category.
            /// </summary>
            internal static string Category = StringResourceDecoder.Decrypt("", 59555);
        }

        /// <summary>
        /// Source for members only when no member was added through AddMember before the first
        /// DoAsync.
        /// </summary>
        private readonly IEnumerable<ILayer> layers;
        /// <summary>
        /// May be null at construction; EnsureProperties rejects null when the operation runs.
        /// </summary>
        private ItemCollection3 sourceProperties;
        /// <summary>
        /// Keyed by map member; holds clones of the properties pasted into that member, replayed by
        /// RestoreProperties.
        /// </summary>
        private readonly Dictionary<MapMember, ItemCollection3> pastedProperties = new Dictionary<MapMember, ItemCollection3>();
        /// <summary>
        /// Filled either by AddMember or lazily in DoAsync; once non-empty it is reused by redo and
        /// undo.
        /// </summary>
        private readonly List<MapMember> members = new List<MapMember>();

        /// <summary>
        /// Only items is checked for null here; a null properties argument fails later, inside
        /// DoAsync or UndoAsync.
        /// </summary>
        public PropertyPasteOperation(IEnumerable<ILayer> items, ItemCollection3 properties)
        {
            if (items is null)
            {
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 62415));
            }
            layers = items;
            sourceProperties = properties;
        }

        /// <summary>
        /// Embeds the count of constructor items, not of members, between two decoded strings;
        /// three layers put 3 in the middle.
        /// </summary>
        public override string Name => $"{StringResourceDecoder.Decrypt("", 62772)}{layers.Count()}{StringResourceDecoder.Decrypt("", 60842)}";

        public override string Category => PropertyPasteOperation.OperationCategory.Category;

        /// <summary>
        /// Everything runs inside QueuedTask.Run, because the layer, map and undo-stack calls below
        /// are made on that thread.
        /// </summary>
        protected override Task DoAsync()
        {
            return QueuedTask.Run(() =>
            {
                var view = MapView.Active;
                var manager = view is null ? null : view.Map.OperationManager;
                // Without an active map view there is no undo stack to bracket, so nothing is
                // applied.
                if (manager is null)
                {
                    return;
                }
                var pasteOpKey = new EmptyOperation();
                // The marker is pushed before any property changes, so that the cleanup in finally
                // knows where this run's entries begin.
                manager.AddUndoOperation(pasteOpKey);
                try
                {
                    // Throws when sourceProperties is null; the finally block still removes the
                    // marker.
                    EnsureProperties();

                    // Filling only when empty keeps AddMember entries and stops a redo from adding
                    // the same layers a second time.
                    if (members.Count == 0)
                    {
                        foreach (var item in layers.Select(a => EnvelopeExtractor.Unwrap<MapMember>(a)))
                        {
                            members.Add(item);
                        }
                    }

                    foreach (var layer in members)
                    {
                        // Members removed from the active map since the copy are skipped silently.
                        if (!IsInActiveMap(layer))
                        {
                            continue;
                        }
                        // Usage is recorded by member kind; a member matching none of these kinds
                        // is still pasted into, just not counted.
                        if (layer is FeatureLayer)
                        {
                            SingletonHolder2255.RecordStart(StringResourceDecoder.Decrypt("", 58173), StatisticsPropertyType.PropertiesPastedIntoFeatureLayer);
                        }
                        else if (layer is BasicRasterLayer)
                        {
                            SingletonHolder2255.RecordStart(StringResourceDecoder.Decrypt("", 58173), StatisticsPropertyType.PropertiesPastedIntoRasterLayer);
                        }
                        else if (layer is MosaicLayer)
                        {
                            SingletonHolder2255.RecordStart(StringResourceDecoder.Decrypt("", 58173), StatisticsPropertyType.PropertiesPastedIntoMosaicLayer);
                        }
                        else if (layer is GroupLayer)
                        {
                            SingletonHolder2255.RecordStart(StringResourceDecoder.Decrypt("", 58173), StatisticsPropertyType.PropertiesPastedIntoGroupLayer);
                        }
                        else if (layer is StandaloneTable)
                        {
                            SingletonHolder2255.RecordStart(StringResourceDecoder.Decrypt("", 58173), StatisticsPropertyType.PropertiesPastedIntoStandaloneTable);
                        }
                        ApplyProperties(layer);
                    }
                }
                finally
                {
                    // Pops entries from the top until an EmptyOperation is on top, so only entries
                    // stacked above the marker are discarded and earlier history stays.
                    while (manager.PeekUndo("") is Operation top && !(top is EmptyOperation))
                    {
                        manager.RemoveUndoOperation(top);
                    }
                    manager.RemoveUndoOperation(pasteOpKey);
                }
            });
        }

        /// <summary>
        /// Reuses the same members and source properties; on a rerun, ApplyProperties keeps each
        /// member's existing clone collection and adds to it.
        /// </summary>
        protected override Task RedoAsync()
        {
            return DoAsync();
        }

        protected override Task UndoAsync()
        {
            return QueuedTask.Run(() =>
            {
                var view = MapView.Active;
                var manager = view is null ? null : view.Map.OperationManager;
                if (manager is null)
                {
                    return;
                }
                var pasteOpKey = new EmptyOperation();
                // Unlike DoAsync, the marker is pushed inside try, so a failure here still reaches
                // the cleanup.
                try
                {
                    manager.AddUndoOperation(pasteOpKey);
                    EnsureProperties();
                    foreach (var layer in members)
                    {
                        // Only members still in the active map are restored, matching the filter
                        // used when pasting.
                        if (IsInActiveMap(layer))
                        {
                            RestoreProperties(layer);
                        }
                    }
                }
                finally
                {
                    // Removes entries until an EmptyOperation sits on top, then removes the marker
                    // pushed above.
                    while (!(manager.PeekUndo("") is EmptyOperation))
                    {
                        manager.RemoveUndoOperation(manager.PeekUndo(""));
                    }
                    manager.RemoveUndoOperation(pasteOpKey);
                }
            });
        }

        /// <summary>
        /// Duplicates are allowed and each is pasted into separately; calls made after the first
        /// DoAsync only affect later redo or undo runs.
        /// </summary>
        public void AddMember(MapMember layer)
        {
            if (layer is null)
            {
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58766));
            }
            members.Add(layer);
        }

        private void EnsureProperties()
        {
            if (sourceProperties is null)
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Matches by URI, not by reference, against the active map's flattened layers followed by
        /// its standalone tables; a layer nested in a group still counts as present.
        /// </summary>
        private bool IsInActiveMap(MapMember layer)
        {
            var elements = MapViewSpatialReference.GetMap(MapView.Active).GetLayersAsFlattenedList().OfType<MapMember>()
                .Concat(MapViewSpatialReference.GetMap(MapView.Active).GetStandaloneTablesAsFlattenedList());
            foreach (MapMember item in elements)
            {
                if (item.URI == layer.URI)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Works in two passes: every applicable property is prepared first, then pasted, so each
        /// Prepare sees the member before any paste has changed it.
        /// </summary>
        private void ApplyProperties(MapMember layer)
        {
            // Declared once and overwritten by each TryGetValue; only a successful lookup records
            // it.
            StatisticsPropertyType statType = default;

            // Keeps an existing collection, so clones from earlier runs for the same member
            // remain.
            if (!pastedProperties.ContainsKey(layer))
            {
                pastedProperties.Add(layer, new ItemCollection3());
            }

            foreach (var prop in sourceProperties)
            {
                try
                {
                    // Null entries and properties that do not apply to this kind of member are
                    // skipped in both passes.
                    if (prop is null || !prop.IsApplicable(layer))
                    {
                        continue;
                    }
                    prop.Prepare(layer);
                }
                catch (Exception ex)
                {
                    // A failure in one property is logged with its caption and does not stop the
                    // others from being prepared.
                    SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("", 58456) + (prop is null ? null : prop.Caption) + StringResourceDecoder.Decrypt("", 57535));
                }
            }

            foreach (var prop in sourceProperties)
            {
                try
                {
                    if (prop is null || !prop.IsApplicable(layer))
                    {
                        continue;
                    }
                    // Types missing from the map are pasted but not counted; the three symbology
                    // types are counted as one statistic.
                    if (PropertyPasteOperation.statisticTypes.TryGetValue(prop.GetType(), out statType))
                    {
                        SingletonHolder2255.RecordStart(StringResourceDecoder.Decrypt("", 60761), statType);
                    }
                    prop.Paste(layer);
                    // The clone is stored only after Paste returns, so undo restores only
                    // properties that were actually pasted.
                    pastedProperties[layer].Add((MapPropertyBase)prop.Clone());
                }
                catch (Exception ex)
                {
                    // A failed paste is logged and the loop continues with the next property.
                    SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("", 58579) + (prop is null ? null : prop.Caption) + StringResourceDecoder.Decrypt("", 57535));
                }
            }
        }

        /// <summary>
        /// Replays the stored clones in paste order; each one is restored only where IsRestorable
        /// allows, and a failure is logged without stopping the rest.
        /// </summary>
        private void RestoreProperties(MapMember layer)
        {
            foreach (var prop in pastedProperties[layer])
            {
                try
                {
                    if (prop.IsRestorable(layer))
                    {
                        prop.Restore(layer);
                    }
                }
                catch (Exception ex)
                {
                    SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("", 58963));
                }
            }
        }
    }
}
