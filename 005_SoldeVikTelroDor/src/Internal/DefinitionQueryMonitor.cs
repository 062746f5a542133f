/*
 * Switches the definition queries of the active map's feature layers and tables off and back on,
 * and reports whether that toggle is available and which way it points. The first handler added to
 * StateChanged hooks five platform events, and removing the last one unhooks them. Each of those
 * events runs UpdateState, which recomputes IsActive (some query is active or restorable) and
 * IsChecked (some query is active) and then raises StateChanged. Invoke reads IsChecked to choose
 * a direction, keeps the name of each query it deactivates in a custom property on that layer or
 * table, flips IsChecked and raises StateChanged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal;
internal sealed class DefinitionQueryMonitor
{
    public const string LAST_ACTIVE_DEFINITION_QUERY_NAME = "XTools_LastActiveDefinitionQueryName";
    /// <summary>
    /// A null delegate means there are no subscribers, and the add and remove accessors use that to
    /// decide when to hook or unhook the platform events.
    /// </summary>
    private EventHandler m_StateChanged;
    private bool m_IsActive;
    private bool m_IsChecked;

    public DefinitionQueryMonitor()
    {
    }

    /// <summary>
    /// The custom property key under which a deactivated query's name is kept, and later read and
    /// removed, on each layer or table.
    /// </summary>
    private static string QueryNameKey => StringResourceDecoder.Decrypt("", 58774);

    public event EventHandler StateChanged
    {
        add
        {
            // Only the first subscriber hooks the events, so each platform event calls back once
            // however many handlers are attached.
            if (m_StateChanged == null)
            {
                DrawCompleteEvent.Subscribe(MapView_DrawComplete, false);
                ActiveMapViewChangedEvent.Subscribe(Events_ActiveMapViewChanged, false);
                MapViewInitializedEvent.Subscribe(Events_MapViewInitialized, false);
                ProjectOpenedEvent.Subscribe(Events_ProjectOpened, false);
                MapMemberPropertiesChangedEvent.Subscribe(Events_DefinitionQueryPropertiesChanged, false);
            }
            m_StateChanged += value;
        }
        remove
        {
            m_StateChanged -= value;
            // Once the last handler is gone the events are unhooked, so no state updates run
            // without a listener.
            if (m_StateChanged == null)
            {
                DrawCompleteEvent.Unsubscribe(MapView_DrawComplete);
                ActiveMapViewChangedEvent.Unsubscribe(Events_ActiveMapViewChanged);
                MapViewInitializedEvent.Unsubscribe(Events_MapViewInitialized);
                ProjectOpenedEvent.Unsubscribe(Events_ProjectOpened);
                MapMemberPropertiesChangedEvent.Unsubscribe(Events_DefinitionQueryPropertiesChanged);
            }
        }
    }

    private void MapView_DrawComplete(MapViewEventArgs obj)
    {
        UpdateState();
    }

    private void Events_ActiveMapViewChanged(ActiveMapViewChangedEventArgs obj)
    {
        UpdateState();
    }

    private void Events_MapViewInitialized(MapViewEventArgs obj)
    {
        UpdateState();
    }

    private void Events_ProjectOpened(ProjectEventArgs obj)
    {
        UpdateState();
    }

    private void Events_DefinitionQueryPropertiesChanged(MapMemberPropertiesChangedEventArgs obj)
    {
        var hints = obj.EventHints;

        // Null hints are treated as an unknown change, so state is recomputed. Other hints, such
        // as a renderer change, are ignored.
        if (hints == null ||
            hints.Contains(MapMemberEventHint.DefinitionQuery) ||
            hints.Contains(MapMemberEventHint.DataSource))
        {
            UpdateState();
        }
    }

    private void RaiseToolStateChanged()
    {
        // Copying to a local keeps a concurrent removal from nulling the delegate between the null
        // check and the call.
        var handler = m_StateChanged;
        handler?.Invoke(this, EventArgs.Empty);
    }


    public bool IsActive
    {
        get => m_IsActive;
        private set => m_IsActive = value;
    }

    public bool IsChecked
    {
        get => m_IsChecked;
        private set => m_IsChecked = value;
    }

    /// <summary>
    /// Switches the active definition queries of all layers and tables of the active map off,
    /// remembering their names, or switches the remembered ones back on.
    /// </summary>
    /// <returns></returns>
    public async Task Invoke()
    {
        MapView mapView = MapView.Active;
        if (mapView == null)
        {
            return;
        }

        // The flattened list includes layers nested in group layers. Only BasicFeatureLayer
        // instances are kept because they carry definition queries.
        BasicFeatureLayer[] bfLayers = mapView.Map.GetLayersAsFlattenedList().OfType<BasicFeatureLayer>().ToArray();
        StandaloneTable[] standaloneTables = mapView.Map.GetStandaloneTablesAsFlattenedList().ToArray();

        if (!bfLayers.Any() && !standaloneTables.Any())
        {
            return;
        }

        // The direction is captured once, so every layer and table in the batch is switched the
        // same way.
        bool isChecked = IsChecked;
        // Without this, each SetActiveDefinitionQuery call below would start its own UpdateState
        // in the middle of the batch.
        MapMemberPropertiesChangedEvent.Unsubscribe(Events_DefinitionQueryPropertiesChanged);

        // For example, 1 layer plus 0 tables gives the singular key, and 1 layer plus 1 table
        // gives the plural key.
        bool multipleLayers = bfLayers.Length + standaloneTables.Length > 1;
        string statsKey = multipleLayers ? "xtbx.AssignDomainCodedValues_layers" : "xtbx.AssignDomainCodedValues_layer";
        await QueuedTask.Run(() =>
        {
            try
            {
                SingletonHolder2255.RecordStart(statsKey, StatisticsPropertyType.Click);

                foreach (BasicFeatureLayer layer in bfLayers)
                {
                    // When switching off, only members with an active query get a stored name. A
                    // member with no active query keeps any name it already has.
                    if (isChecked)
                    {
                        DefinitionQuery activeQuery = layer.ActiveDefinitionQuery;
                        if (activeQuery != null)
                        {
                            layer.SetCustomProperty(QueryNameKey, activeQuery.Name);
                            layer.SetActiveDefinitionQuery(null);
                        }
                    }
                    else
                    {
                        // If the stored name matches no current query, for example because the
                        // query was deleted or renamed, the member is skipped and the property
                        // stays.
                        string queryName = layer.GetCustomProperty(QueryNameKey);
                        DefinitionQuery storedQuery = layer.DefinitionQueries.FirstOrDefault(query => query.Name == queryName);
                        if (storedQuery != null)
                        {
                            layer.SetActiveDefinitionQuery(storedQuery.Name);
                            layer.RemoveCustomProperty(QueryNameKey);
                        }
                    }
                }

                foreach (StandaloneTable table in standaloneTables)
                {
                    if (isChecked)
                    {
                        DefinitionQuery activeQuery = table.ActiveDefinitionQuery;
                        if (activeQuery != null)
                        {
                            table.SetCustomProperty(QueryNameKey, activeQuery.Name);
                            table.SetActiveDefinitionQuery(null);
                        }
                    }
                    else
                    {
                        string queryName = table.GetCustomProperty(QueryNameKey);
                        DefinitionQuery storedQuery = table.DefinitionQueries.FirstOrDefault(query => query.Name == queryName);
                        if (storedQuery != null)
                        {
                            table.SetActiveDefinitionQuery(storedQuery.Name);
                            table.RemoveCustomProperty(QueryNameKey);
                        }
                    }
                }
            }
            finally
            {
                // Because this is in a finally block, the end call pairs with the start call even
                // when a layer throws.
                SingletonHolder2265.RecordEnd(statsKey, false, Array.Empty<StatisticsPropertyType>());
            }
        });

        MapMemberPropertiesChangedEvent.Subscribe(Events_DefinitionQueryPropertiesChanged, false);
        // IsChecked is flipped here rather than recomputed. For example, true means the queries
        // were just switched off, so the state becomes false and the next Invoke restores them.
        IsChecked = !isChecked;
        RaiseToolStateChanged();
    }

    /// <summary>
    /// This is async void, so callers cannot await it or see its errors. Failures are logged, the
    /// previous values are kept, and StateChanged is still raised.
    /// </summary>
    private async void UpdateState()
    {
        try
        {
            bool enabled = await GetEnabled();
            IsActive = enabled;
            IsChecked = GetIsChecked();
        }
        catch (Exception ex)
        {
            SingletonHolder0275.LogException(ex);
        }
        RaiseToolStateChanged();
    }


    /// <summary>
    /// Returns true as soon as any layer is found with an active query, before the tables are
    /// checked. Restorable names are not considered here.
    /// </summary>
    private static bool GetIsChecked()
    {
        MapView mapView = MapView.Active;
        if (mapView == null)
        {
            return false;
        }
        BasicFeatureLayer[] bfLayers = mapView.Map.GetLayersAsFlattenedList().OfType<BasicFeatureLayer>().ToArray();
        StandaloneTable[] standaloneTables = mapView.Map.GetStandaloneTablesAsFlattenedList().ToArray();
        if (bfLayers.Length == 0 && standaloneTables.Length == 0)
        {
            return false;
        }
        if (bfLayers.Any(layer => layer.ActiveDefinitionQuery != null))
        {
            return true;
        }
        return standaloneTables.Any(layer => layer.ActiveDefinitionQuery != null);
    }

    /// <summary>
    /// Enabled means at least one member has an active query to switch off or a stored name to
    /// restore. The custom property reads run inside QueuedTask.Run, and any error yields false.
    /// </summary>
    private static async Task<bool> GetEnabled()
    {
        try
        {
            MapView mapView = MapView.Active;
            if (mapView == null)
            {
                return false;
            }
            BasicFeatureLayer[] bfLayers = mapView.Map.GetLayersAsFlattenedList().OfType<BasicFeatureLayer>().ToArray();
            StandaloneTable[] standaloneTables = mapView.Map.GetStandaloneTablesAsFlattenedList().ToArray();
            if (bfLayers.Length == 0 && standaloneTables.Length == 0)
            {
                return false;
            }
            return await QueuedTask.Run(() =>
                bfLayers.Any(layer => layer.ActiveDefinitionQuery != null || HasRestorableDefinitionQuery(layer))
                || standaloneTables.Any(t => t.ActiveDefinitionQuery != null || HasRestorableDefinitionQuery(t)));
        }
        catch (Exception ex)
        {
            SingletonHolder0275.LogException(ex);
            return false;
        }
    }

    /// <summary>
    /// A layer counts as restorable only when its stored name still matches one of its definition
    /// queries. A missing property or a deleted query gives false.
    /// </summary>
    private static bool HasRestorableDefinitionQuery(BasicFeatureLayer layer)
    {
        if (layer == null)
        {
            return false;
        }
        string queryName = layer.GetCustomProperty(StringResourceDecoder.Decrypt("", 62943));
        if (queryName == null)
        {
            return false;
        }
        return layer.DefinitionQueries.FirstOrDefault(query => query.Name == queryName) != null;
    }

    /// <summary>
    /// Works the same way as the layer overload, but for standalone tables.
    /// </summary>
    private static bool HasRestorableDefinitionQuery(StandaloneTable table)
    {
        if (table == null)
        {
            return false;
        }
        string queryName = table.GetCustomProperty(StringResourceDecoder.Decrypt("", 63723));
        if (queryName == null)
        {
            return false;
        }
        return table.DefinitionQueries.FirstOrDefault(query => query.Name == queryName) != null;
    }
}
