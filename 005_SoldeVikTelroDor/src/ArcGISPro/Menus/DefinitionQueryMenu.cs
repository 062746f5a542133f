/*
 * Fills a dynamic menu with the definition queries of the feature layers and standalone tables
 * selected in the active map view, and lets the user activate one, clear the active one, or add a
 * new one built from the current selection. Each time the menu opens, OnPopup picks a path. A lone
 * layer or a lone table is listed with all its queries through a DoSynchronize overload and
 * AddQueryItems. Any other mix goes to DoPopup, which lists only the query names that every
 * selected object shares. Both paths give names to unnamed queries for display and write the named
 * set back to the objects on the MCT (main CIM thread). Clicks reach ApplyDefinitionQueryAsync or
 * CreateQueryFromSelectionAsync through the two handler fields, and both methods read the
 * selection again at click time.
 */
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.ArcGISPro.Menus
{
    /// <summary>
    /// Menu items are rebuilt on every popup, so nothing about the layers is cached between
    /// openings apart from the two handler delegates.
    /// </summary>
    internal sealed class DefinitionQueryMenu : DynamicMenu
    {
        /// <summary>
        /// Shared by the None item and every query item; each item passes its query name as the
        /// argument, and the None item passes string.Empty.
        /// </summary>
        private readonly DefinitionQueryNameHandler _applyQueryHandler;
        /// <summary>
        /// Wraps CreateQueryFromSelectionAsync and is used only by the from-selection item, which
        /// passes a null argument to match the parameterless delegate.
        /// </summary>
        private readonly DefinitionQueryResetHandler _queryFromSelectionHandler;

        public DefinitionQueryMenu()
        {
            Caption = Properties.Resources.DefinitionQueryMenuCaption;
            TooltipHeading = string.Empty;
            Tooltip = string.Empty;
            _applyQueryHandler = new DefinitionQueryNameHandler(ApplyDefinitionQueryAsync);
            _queryFromSelectionHandler = new DefinitionQueryResetHandler(CreateQueryFromSelectionAsync);
        }

        /// <summary>
        /// Called when the menu is about to be displayed.
        /// </summary>
        protected override async void OnPopup()
        {
            try
            {
                // With no active view both arrays end up empty rather than null, so the checks
                // below need no null tests; layers that are not BasicFeatureLayer are ignored.
                var viewLayers = MapView.Active?.GetSelectedLayers().OfType<BasicFeatureLayer>().ToArray() ?? Array.Empty<BasicFeatureLayer>();
                var tableViewTables = MapView.Active?.GetSelectedStandaloneTables().ToArray() ?? Array.Empty<StandaloneTable>();

                // With nothing selected the method returns without adding any items.
                if (!viewLayers.Any() && !tableViewTables.Any())
                    return;

                // Only one layer with no tables, or one table with no layers, takes the detailed
                // path; one layer plus one table falls through to DoPopup.
                if (viewLayers.Length == 1 && !tableViewTables.Any())
                {
                    await DoSynchronize(viewLayers.First());
                }
                else if (tableViewTables.Length == 1 && !viewLayers.Any())
                {
                    await DoSynchronize(tableViewTables.First());
                }
                else
                {
                    DoPopup(viewLayers, tableViewTables);
                }
            }
            catch (Exception ex)
            {
                // OnPopup is async void, so an exception here has no caller to reach; it is logged
                // instead.
                Log.HandleException(ex, nameof(OnPopup));
            }
        }

        private async Task DoSynchronize(BasicFeatureLayer viewLayer)
        {
            try
            {
                if (viewLayer == null)
                    return;

                Uri imageUri = ImageHelper.GetImageUri("pack://application:,,,/TelroDor;component/Resources/Table24.png", 16);
                // The enabled argument is SelectionCount > 0, so with no selected rows the
                // from-selection item is shown but not enabled.
                Add(Properties.Resources.DefinitionQueryFromSelectionCaption, imageUri.ToString(), Properties.Resources.DefinitionQueryFromSelectionCaption, Properties.Resources.DefinitionQueryFromSelectionTooltip, null, false, viewLayer.SelectionCount > 0, false, _queryFromSelectionHandler, null);
                AddSeparator();

                DefinitionQuery activeQuery = viewLayer.ActiveDefinitionQuery;
                // The None item is flagged when no query is active, and its string.Empty argument
                // makes ApplyDefinitionQueryAsync clear the active query.
                Add(Properties.Resources.DefinitionQueryNoneCaption, "", Properties.Resources.DefinitionQueryNoneCaption, Properties.Resources.DefinitionQueryNoneTooltip, null, activeQuery == null, true, activeQuery == null, _applyQueryHandler, string.Empty);

                DefinitionQuery[] viewQueries = viewLayer.DefinitionQueries.ToArray();
                // EnsureNames is called only when at least one query has a null name, so fully
                // named layers are listed as they are and are not rewritten.
                bool hasUnnamedQueries = viewQueries.Any(q => q.Name == null);
                if (hasUnnamedQueries)
                    viewQueries = DefinitionQueryHelper.EnsureNames(viewQueries);

                // Items are built from the named array before the write-back runs, so the names
                // shown match the names that will be stored.
                AddQueryItems(viewQueries, activeQuery);

                if (hasUnnamedQueries)
                {
                    // The named array replaces the layer's queries on the MCT, and the previously
                    // active query is then made active again.
                    await QueuedTask.Run(() =>
                    {
                        viewLayer.RemoveAllDefinitionQueries();
                        viewLayer.SetDefinitionQueries(viewQueries);
                        // Matching is by WhereClause because activeQuery was read before renaming
                        // and may still have a null name. With no active query this looks for a
                        // query whose clause is null, usually finds none, and the active query
                        // stays cleared.
                        DefinitionQuery current = viewQueries.FirstOrDefault(q => q.WhereClause == activeQuery?.WhereClause);
                        viewLayer.SetActiveDefinitionQuery(current?.Name);
                    });
                }
            }
            catch (Exception ex)
            {
                Log.HandleException(ex, nameof(DoSynchronize));
            }
        }

        /// <summary>
        /// Mirrors the layer overload step for step for a StandaloneTable; a change to one overload
        /// usually needs the same change in the other.
        /// </summary>
        private async Task DoSynchronize(StandaloneTable tableView)
        {
            try
            {
                if (tableView == null)
                    return;

                Uri imageUri = ImageHelper.GetImageUri("pack://application:,,,/TelroDor;component/Resources/Table24.png", 16);
                Add(Properties.Resources.DefinitionQueryFromSelectionCaption, imageUri.ToString(), Properties.Resources.DefinitionQueryFromSelectionCaption, Properties.Resources.DefinitionQueryFromSelectionTooltip, null, false, tableView.SelectionCount > 0, false, _queryFromSelectionHandler, null);
                AddSeparator();

                DefinitionQuery activeQuery = tableView.ActiveDefinitionQuery;
                Add(Properties.Resources.DefinitionQueryNoneCaption, "", Properties.Resources.DefinitionQueryNoneCaption, Properties.Resources.DefinitionQueryNoneTooltip, null, activeQuery == null, true, activeQuery == null, _applyQueryHandler, string.Empty);

                DefinitionQuery[] viewQueries = tableView.DefinitionQueries.ToArray();
                bool hasUnnamedQueries = viewQueries.Any(q => q.Name == null);
                if (hasUnnamedQueries)
                    viewQueries = DefinitionQueryHelper.EnsureNames(viewQueries);

                AddQueryItems(viewQueries, activeQuery);

                if (hasUnnamedQueries)
                {
                    await QueuedTask.Run(() =>
                    {
                        tableView.RemoveAllDefinitionQueries();
                        tableView.SetDefinitionQueries(viewQueries);
                        DefinitionQuery current = viewQueries.FirstOrDefault(q => q.WhereClause == activeQuery?.WhereClause);
                        tableView.SetActiveDefinitionQuery(current?.Name);
                    });
                }
            }
            catch (Exception ex)
            {
                Log.HandleException(ex, nameof(DoSynchronize));
            }
        }

        private void AddQueryItems(DefinitionQuery[] queries, DefinitionQuery activeQuery)
        {
            // With no queries neither the separator nor any item is added, so the menu ends at the
            // None item.
            if (queries.Length == 0)
                return;

            AddSeparator();

            // Starting as true when no query is active means no query item gets checked, because
            // the None item already is.
            bool hasCheckedItem = activeQuery == null;
            foreach (DefinitionQuery query in queries)
            {
                string name = query.Name;
                bool isChecked;
                // A named active query must match on both name and clause; an unnamed one matches
                // on clause alone. Only the first match is checked: with an unnamed active clause
                // "A=1" and queries q1 and q2 both "A=1", only q1 is checked.
                if (activeQuery?.Name != null)
                    isChecked = activeQuery.Name == query.Name && activeQuery.WhereClause == query.WhereClause && !hasCheckedItem;
                else
                    isChecked = activeQuery?.WhereClause == query.WhereClause && !hasCheckedItem;

                if (isChecked)
                    hasCheckedItem = true;

                // The item's tooltip is the where clause, and the name is the argument passed to
                // _applyQueryHandler.
                Add(name, "", name, query.WhereClause, null, isChecked, true, isChecked, _applyQueryHandler, name);
            }
        }

        private void DoPopup(BasicFeatureLayer[] viewLayers, StandaloneTable[] tableViewTables)
        {
            // Unlike DoSynchronize, names are ensured for every object whether or not any query is
            // unnamed; the arrays stay index-aligned with viewLayers and tableViewTables.
            DefinitionQuery[][] viewLayerQueries = viewLayers.Select(layer => DefinitionQueryHelper.EnsureNames(layer.DefinitionQueries.ToArray())).ToArray();
            DefinitionQuery[][] tableViewQueries = tableViewTables.Select(table => DefinitionQueryHelper.EnsureNames(table.DefinitionQueries.ToArray())).ToArray();

            List<string> viewLayerNames = new List<string>();
            // For each layer, the active name is its own name if set, otherwise the name of the
            // first renamed query with the same clause. With no active query the result is usually
            // null.
            for (int i = 0; i < viewLayers.Length; i++)
            {
                var layer = viewLayers[i];
                var viewQueries = viewLayerQueries[i];

                // Get name of current definition
                string name = (layer.ActiveDefinitionQuery?.Name != null) ? layer.ActiveDefinitionQuery.Name :
                    viewQueries
                    .Where(q => q.WhereClause == layer.ActiveDefinitionQuery?.WhereClause)
                    .Select(q => q.Name)
                    .FirstOrDefault();

                viewLayerNames.Add(name);
            }

            List<string> tableViewNames = new List<string>();
            for (int i = 0; i < tableViewTables.Length; i++)
            {
                var view = tableViewTables[i];
                var viewQueries = tableViewQueries[i];

                // Get name of current definition
                string name = (view.ActiveDefinitionQuery?.Name != null) ? view.ActiveDefinitionQuery.Name :
                    viewQueries
                    .Where(q => q.WhereClause == view.ActiveDefinitionQuery?.WhereClause)
                    .Select(q => q.Name)
                    .FirstOrDefault();

                tableViewNames.Add(name);
            }

            // Only names are compared across objects; two objects may hold the same name with
            // different clauses.
            string[][] layerQueryNames = viewLayerQueries.Select(all => all.Select(c => c.Name).ToArray()).ToArray();
            string[][] tableViewQueryNames = tableViewQueries.Select(all => all.Select(c => c.Name).ToArray()).ToArray();

            // Reduces all the objects' name lists to the names present on every object, so a name
            // on only some of them gets no item.
            var queryNames = DefinitionQuery_AllQueryNames(layerQueryNames.Concat(tableViewQueryNames).ToArray());

            Uri imageUri = ImageHelper.GetImageUri("pack://application:,,,/TelroDor;component/Resources/Table24.png", 16);
            // Enabled when at least one selected object can create a query, even if the others
            // cannot.
            bool canCreateFromSelection = viewLayers.Any(layer => layer.CanCreateQueryFromSelection()) || tableViewTables.Any(table => table.CanCreateQueryFromSelection());
            Add(Properties.Resources.DefinitionQueryFromSelectionCaption, imageUri.ToString(), Properties.Resources.DefinitionQueryFromSelectionCaption, Properties.Resources.DefinitionQueryFromSelectionTooltip, null, false, canCreateFromSelection, false, _queryFromSelectionHandler, null);
            AddSeparator();

            bool noneActive = viewLayers.All(layer => layer.ActiveDefinitionQuery == null) && tableViewTables.All(table => table.ActiveDefinitionQuery == null);
            // The None item is flagged only when no selected object has an active query.
            Add(Properties.Resources.DefinitionQueryNoneCaption, "", Properties.Resources.DefinitionQueryNoneCaption, Properties.Resources.DefinitionQueryNoneTooltip, null, noneActive, true, noneActive, _applyQueryHandler, string.Empty);

            if (queryNames.Length != 0)
            {
                AddSeparator();

                // Same rule as AddQueryItems: when nothing is active, no shared name is checked.
                bool hasCheckedItem = viewLayers.All(layer => layer.ActiveDefinitionQuery == null) && tableViewTables.All(table => table.ActiveDefinitionQuery == null);
                foreach (string queryName in queryNames)
                {
                    // A name is checked only when it is the active name of every object; if the
                    // objects have different active queries, no item is checked.
                    bool isChecked = viewLayerNames.All(name => name == queryName) && tableViewNames.All(name => name == queryName) && !hasCheckedItem;
                    if (isChecked)
                        hasCheckedItem = true;

                    Add(queryName, "", queryName, string.Empty, null, isChecked, true, isChecked, _applyQueryHandler, queryName);
                }
            }

            // This task is not awaited, so the menu is returned before the renamed queries are
            // written back.
            QueuedTask.Run(() =>
            {
                for (int i = 0; i < viewLayers.Length; i++)
                {
                    BasicFeatureLayer layer = viewLayers[i];
                    // The test is made again on the MCT against the layer's current queries, so
                    // only layers that still hold an unnamed query are rewritten, using the names
                    // computed above.
                    if (layer.DefinitionQueries.Any(q => q.Name == null))
                    {
                        layer.RemoveAllDefinitionQueries();
                        layer.SetDefinitionQueries(viewLayerQueries[i]);
                        layer.SetActiveDefinitionQuery(viewLayerNames[i]);
                    }
                }

                for (int i = 0; i < tableViewTables.Length; i++)
                {
                    StandaloneTable table = tableViewTables[i];
                    if (table.DefinitionQueries.Any(q => q.Name == null))
                    {
                        table.RemoveAllDefinitionQueries();
                        table.SetDefinitionQueries(tableViewQueries[i]);
                        table.SetActiveDefinitionQuery(tableViewNames[i]);
                    }
                }
            });
        }

        /// <summary>
        /// Intersects the name arrays, seeded with the first one. For example, [a,b,c], [b,c] and
        /// [c,d] give {c}. First() needs at least one array, and DoPopup always passes two or more.
        /// Duplicate names collapse, and the output order comes from the HashSet.
        /// </summary>
        private string[] DefinitionQuery_AllQueryNames(string[][] queryNames)
        {
            return queryNames
                .Skip(1)
                .Aggregate(new HashSet<string>(queryNames.First()), (common, names) =>
                {
                    common.IntersectWith(names);
                    return common;
                })
                .ToArray();
        }

        /// <summary>
        /// Receives the clicked item's name. Null or empty clears the active query on every
        /// currently selected layer and table, and any other value is applied by name to each of
        /// them.
        /// </summary>
        private async Task ApplyDefinitionQueryAsync(string definitionQueryName)
        {
            // When the license feature is not enabled, the click returns without doing anything or
            // logging anything.
            if (!LicenseManager.Instance.IsFeatureEnabled("DoSynchronize", false))
                return;

            try
            {
                // The selection is read again at click time, so the objects changed are those
                // selected now, not those present when the menu was built.
                BasicFeatureLayer[] layers = MapView.Active?.GetSelectedLayers().OfType<BasicFeatureLayer>().ToArray() ?? Array.Empty<BasicFeatureLayer>();
                StandaloneTable[] tables = MapView.Active?.GetSelectedStandaloneTables().ToArray() ?? Array.Empty<StandaloneTable>();

                bool isMultiple = layers.Length + tables.Length > 1;
                // The statistics key depends only on whether more than one object is selected.
                string statisticsName = isMultiple ? "SetQDefOnLayersWithSimilarQDef" : "ActProSelectLayer";

                await QueuedTask.Run(() =>
                {
                    try
                    {
                        // The click is counted on the MCT before any query is changed, and the
                        // finally block commits it even if setting a query throws; such an
                        // exception then reaches the outer catch and is logged.
                        StatisticsManager.IncreaseValue(statisticsName, StatisticsPropertyType.Click);

                        foreach (BasicFeatureLayer layer in layers)
                        {
                            // An empty name becomes null, which clears the active query.
                            if (string.IsNullOrEmpty(definitionQueryName))
                                layer.SetActiveDefinitionQuery(null);
                            else
                                layer.SetActiveDefinitionQuery(definitionQueryName);
                        }

                        foreach (StandaloneTable table in tables)
                        {
                            if (string.IsNullOrEmpty(definitionQueryName))
                                table.SetActiveDefinitionQuery(null);
                            else
                                table.SetActiveDefinitionQuery(definitionQueryName);
                        }
                    }
                    finally
                    {
                        StatisticsManager.CommitProperties(statisticsName, false);
                    }
                });
            }
            catch (Exception ex)
            {
                Log.HandleException(ex, nameof(ApplyDefinitionQueryAsync));
            }
        }

        private async Task CreateQueryFromSelectionAsync()
        {
            // As in ApplyDefinitionQueryAsync, a disabled license feature makes the click return
            // silently.
            if (!LicenseManager.Instance.IsFeatureEnabled("SetTableDefQFromLayerDefQ", false))
                return;

            try
            {
                // Layers are filtered to those with selected features, while tables are not; each
                // table is checked by CanCreateQueryFromSelection below instead.
                BasicFeatureLayer[] layers = MapView.Active?.GetSelectedLayers().OfType<BasicFeatureLayer>().Where(layer => layer.SelectionCount > 0).ToArray() ?? Array.Empty<BasicFeatureLayer>();
                StandaloneTable[] tables = MapView.Active?.GetSelectedStandaloneTables().ToArray() ?? Array.Empty<StandaloneTable>();

                // If no layer has a selection and no table is selected, nothing is counted or
                // changed.
                if (!layers.Any() && !tables.Any())
                    return;

                bool isMultiple = layers.Length + tables.Length > 1;
                string statisticsName = isMultiple ? "UnSyncLayersQDefFromTablesQDef" : "SetTableDefQFromLayerDefQ";

                await QueuedTask.Run(() =>
                {
                    try
                    {
                        StatisticsManager.IncreaseValue(statisticsName, StatisticsPropertyType.Click);

                        foreach (BasicFeatureLayer layer in layers)
                        {
                            if (layer.CanCreateQueryFromSelection())
                            {
                                string whereClause = layer.GetSelectionWhereClause();
                                // The new query has a null name, so the next time the menu opens
                                // it goes through the EnsureNames and write-back steps.
                                layer.InsertDefinitionQuery(new DefinitionQuery(null, whereClause), true);
                            }
                        }

                        foreach (StandaloneTable table in tables)
                        {
                            if (table.CanCreateQueryFromSelection())
                            {
                                string whereClause = table.GetSelectionWhereClause();
                                table.InsertDefinitionQuery(new DefinitionQuery(null, whereClause), true);
                            }
                        }
                    }
                    finally
                    {
                        StatisticsManager.CommitProperties(statisticsName, false);
                    }
                });
            }
            catch (Exception ex)
            {
                Log.HandleException(ex, nameof(CreateQueryFromSelectionAsync));
            }
        }

        /// <summary>
        /// Matches ApplyDefinitionQueryAsync; the item's final argument supplies the name.
        /// </summary>
        private delegate Task DefinitionQueryNameHandler(string definitionQueryName);

        /// <summary>
        /// Matches CreateQueryFromSelectionAsync, which takes no arguments.
        /// </summary>
        private delegate Task DefinitionQueryResetHandler();
    }
}
