/*
 * Pastes a set of layer properties into layers of a map view as an undoable operation, recording
 * usage events and logging failures per property. A caller builds it with a view and a property
 * set and may add target layers. The operation framework then calls DoAsync and UndoAsync, which
 * run DoTask and UndoTask through QueuedTask.Run. DoTask uses every map layer when no target was
 * added, applies each settable property, and records each applied item per layer in
 * originalPropertySets. UndoTask walks the same target list and calls Reset on those recorded
 * items only.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Tools.LayerProperties;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.LayerProperties
{
    /// <summary>
    /// This undoable operation pastes layer properties into layers.
    /// </summary>
    public sealed class PasteLayerPropertiesOperation : Operation
    {
        /// <summary>
        /// The view whose map is searched for target layers; it is set once in the constructor and
        /// is never null afterwards.
        /// </summary>
        private readonly MapView activeView;
        private LayerPropertySet propertySet;
        /// <summary>
        /// Per target layer, the items whose Set returned without throwing during DoTask; UndoTask
        /// resets only these, so a property that was skipped or failed on paste is left alone on
        /// undo.
        /// </summary>
        private readonly Dictionary<Layer, LayerPropertySet> originalPropertySets = new Dictionary<Layer, LayerPropertySet>();
        /// <summary>
        /// Target layers in the order added; if the list is still empty when DoTask runs, it is
        /// filled with every map layer, and UndoTask later iterates that filled list.
        /// </summary>
        private readonly List<Layer> layersToCopyToBeVersioned = new List<Layer>();

        #region Static Fields and Constants

        // Maps property types to the statistics values registered when they are pasted.
        static readonly Dictionary<Type, StatisticsPropertyType> statisticsPropertyTypes = new Dictionary<Type, StatisticsPropertyType>()
        {
            { typeof(BrightnessProperty), StatisticsPropertyType.BrightnessPropertyPasted },
            { typeof(ContrastProperty), StatisticsPropertyType.ContrastPropertyPasted },
            { typeof(DefinitionQueryProperty), StatisticsPropertyType.DefinitionQueryPropertyPasted },
            { typeof(ElevationLayerSurfaceOffsetProperty), StatisticsPropertyType.ElevationPropertyPasted },
            { typeof(FieldAliasesProperty), StatisticsPropertyType.FieldAliasesPropertyPasted },
            { typeof(FieldNumberFormatsProperty), StatisticsPropertyType.FieldNumberFormatsPropertyPasted },
            { typeof(FieldOrderProperty), StatisticsPropertyType.FieldOrderPropertyPasted },
            { typeof(FieldVisibilityProperty), StatisticsPropertyType.FieldVisibilityPropertyPasted },
            { typeof(LabelsProperty), StatisticsPropertyType.LabelsPropertyPasted },
            { typeof(NameProperty), StatisticsPropertyType.NamePropertyPasted },
            { typeof(PopupInfoLayerProperty), StatisticsPropertyType.PopupInfoPropertyPasted },
            { typeof(RefreshRateProperty), StatisticsPropertyType.RefreshRatePropertyPasted },
            { typeof(ResamplingTypeProperty), StatisticsPropertyType.ResamplingTypePropertyPasted },
            { typeof(ScaleRangeProperty), StatisticsPropertyType.ScaleRangePropertyPasted },
            { typeof(ScaleSymbolsProperty), StatisticsPropertyType.ScaleSymbolsPropertyPasted },
            { typeof(SelectableProperty), StatisticsPropertyType.SelectablePropertyPasted },
            { typeof(SymbologyProperty), StatisticsPropertyType.SymbologyPropertyPasted },
            { typeof(SqlSymbologyProperty), StatisticsPropertyType.SymbologyPropertyPasted },
            { typeof(RasterColorizerProperty), StatisticsPropertyType.SymbologyPropertyPasted },
            { typeof(ShowMapTipsProperty), StatisticsPropertyType.ShowMapTipsPropertyPasted },
            { typeof(ShowPopupsProperty), StatisticsPropertyType.ShowPopupsPropertyPasted },
            { typeof(TransparencyProperty), StatisticsPropertyType.TransparencyPropertyPasted },
            { typeof(VisibilityProperty), StatisticsPropertyType.VisibilityPropertyPasted }
        };

        #endregion

        #region Constructors

        /// <summary>
        /// Initialises a new instance of the PasteLayerPropertiesOperation class.
        /// </summary>
        /// <param name="activeView">Specifies the map view to paste into.</param>
        /// <exception cref="System.ArgumentNullException">activeView is null.</exception>
        public PasteLayerPropertiesOperation(MapView activeView)
        {
            // A null view is rejected here, before the two-argument constructor assigns
            // PropertySet, so that constructor reports activeView first.
            if (activeView == null)
            {
                throw new ArgumentNullException("activeView");
            }
            this.activeView = activeView;
        }

        /// <summary>
        /// Initialises a new instance of the PasteLayerPropertiesOperation class.
        /// </summary>
        /// <param name="activeView">Specifies the map view to paste into.</param>
        /// <param name="propertySet">The properties to paste.</param>
        /// <exception cref="System.ArgumentNullException">activeView or propertySet is null.</exception>
        public PasteLayerPropertiesOperation(MapView activeView, LayerPropertySet propertySet)
            : this(activeView)
        {
            // Goes through the setter, so a null set throws ArgumentNullException here rather than
            // later in ValidateProperties.
            PropertySet = propertySet;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the set of properties to paste. This property must not be null.
        /// </summary>
        public LayerPropertySet PropertySet
        {
            get { return this.propertySet; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                if (this.propertySet != value)
                {
                    this.propertySet = value;
                }
            }
        }

        /// <summary>
        /// Gets the name of the operation.
        /// </summary>
        public override string Name => Resources.Name;

        /// <summary>
        /// Gets the category of the operation.
        /// </summary>
        public override string Category => Constants.Category;

        /// <summary>
        /// Executes the operation.
        /// </summary>
        /// <returns>A Task representing the operation.</returns>
        protected override Task DoAsync() => QueuedTask.Run(DoTask);

        /// <summary>
        /// Redoes the operation.
        /// </summary>
        /// <returns>A Task representing the operation.</returns>
        protected override Task RedoAsync() => base.RedoAsync();

        /// <summary>
        /// Undoes the operation.
        /// </summary>
        /// <returns>A Task representing the operation.</returns>
        protected override Task UndoAsync() => QueuedTask.Run(UndoTask);

        /// <summary>
        /// Adds the specified layer to the collection of layers to paste into. 
        /// </summary>
        /// <param name="layer">The target layer. This value must not be null.</param>
        /// <exception cref="System.ArgumentNullException">layer is null.</exception>
        public void Add(Layer layer)
        {
            if (layer == null)
            {
                throw new ArgumentNullException("basicFeatureLayer");
            }

            // Duplicates are not filtered: a layer added twice is pasted twice, and the
            // ContainsKey check in PasteProperties keeps the second pass from throwing on the
            // existing dictionary entry.
            layersToCopyToBeVersioned.Add(layer);
        }

        #endregion

        private void ValidateProperties()
        {
            // Guards DoTask and UndoTask against an operation built with the one-argument
            // constructor whose PropertySet was never assigned.
            if (this.PropertySet == null) throw new InvalidOperationException();
        }

        private bool MapOrSceneContainsLayer(Layer layer)
        {
            // Membership is decided by ordinal URI equality over the flattened list, which
            // includes layers nested in group layers. The scan is linear, so DoTask makes up to
            // targets times map-layers comparisons.
            foreach (Layer item in activeView.Map.GetLayersAsFlattenedList())
            {
                if (string.Equals(item.URI, layer.URI)) return true;
            }
            return false;
        }

        private void PasteProperties(Layer layer)
        {
            // The entry is created before any property is tried, so a layer whose properties all
            // fail or are skipped still gets an empty set for UndoTask to iterate.
            if (!originalPropertySets.ContainsKey(layer)) originalPropertySets.Add(layer, new LayerPropertySet());
            foreach (var item in PropertySet)
            {
                try
                {
                    // Null items and items whose CanSet rejects this layer are skipped silently
                    // and are not recorded for undo.
                    if (item != null && item.CanSet(layer))
                    {
                        Type propertyType = item.GetType();
                        // Lookup is by exact runtime type, so a subclass of a listed property, or
                        // any unlisted type, is still pasted but registers no usage event.
                        if (statisticsPropertyTypes.TryGetValue(propertyType, out StatisticsPropertyType statisticsPropertyType))
                        {
                            Statistics.Statistics.RegisterEvent("LayerProperties", statisticsPropertyType);
                        }
                        item.Set(layer);
                        // Recorded only after Set returns, so an item whose Set throws is logged
                        // below and excluded from undo.
                        originalPropertySets[layer].Add(item);
                    }
                }
                catch (Exception e)
                {
                    // One failing property does not stop the loop; string.Format turns a null name
                    // into an empty slot in the message.
                    SoldeVik.TelroDor.Tools.Statistics.Statistics.LogError(e, string.Format(Messages.ErrorPastingProperty, item?.Name, Properties.Resources.ExceptionDetails));
                }
            }
        }

        internal static class Constants
        {
            internal static string Category = Name_AddIn.CategoryName; // $NON-NLS-1
        }

        #region Method to Run the Do and Undo Tasks

        private void DoTask()
        {
            // Runs before any layer is touched, so a missing property set changes nothing.
            ValidateProperties();
            // An empty target list means paste into the whole map; the list is filled in place, so
            // UndoTask later sees these layers rather than an empty list.
            if (layersToCopyToBeVersioned.Count == 0)
            {
                foreach (Layer item in activeView.Map.GetLayersAsFlattenedList())
                {
                    layersToCopyToBeVersioned.Add(item);
                }
            }
            foreach (Layer layer in layersToCopyToBeVersioned)
            {
                // A layer that the caller added but that is no longer in the map is skipped and
                // gets no originalPropertySets entry.
                if (MapOrSceneContainsLayer(layer))
                {
                    // The else-if chain registers at most one layer-kind event per layer; other
                    // layer kinds register none but are still pasted.
                    if (layer is FeatureLayer) Statistics.Statistics.RegisterEvent("LayerProperties", StatisticsPropertyType.PropertiesPastedIntoFeatureLayer);
                    else if (layer is BasicRasterLayer) Statistics.Statistics.RegisterEvent("LayerProperties", StatisticsPropertyType.PropertiesPastedIntoRasterLayer);
                    else if (layer is MosaicLayer) Statistics.Statistics.RegisterEvent("LayerProperties", StatisticsPropertyType.PropertiesPastedIntoMosaicLayer);
                    else if (layer is GroupLayer) Statistics.Statistics.RegisterEvent("LayerProperties", StatisticsPropertyType.PropertiesPastedIntoGroupLayer);
                    PasteProperties(layer);
                }
            }
        }

        private void UndoTask()
        {
            ValidateProperties();
            foreach (var layer in layersToCopyToBeVersioned)
            {
                // Same URI check as in DoTask; a layer removed from the map after pasting is not
                // reset.
                if (MapOrSceneContainsLayer(layer))
                {
                    ResetProperties(layer);
                }
            }
        }

        private void ResetProperties(Layer layer)
        {
            // Items are reset one by one in recorded order, each in its own try, so one failure
            // still lets the rest reset.
            foreach (var item in originalPropertySets[layer])
            {
                try
                {
                    if (item.CanReset(layer)) item.Reset(layer);
                }
                catch (Exception e)
                {
                    // Undo failures are logged with a fixed message that does not include the
                    // property name.
                    SoldeVik.TelroDor.Tools.Statistics.Statistics.LogError(e, Messages.ErrorPastingPropertyUndoing);
                }
            }
        }

        #endregion
    }
}
