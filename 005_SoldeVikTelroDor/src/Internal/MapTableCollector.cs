/*
 * Exports one or more layer or table sources to an output file through RowExporter, writing one
 * named table per source. RunExport validates the settings and falls back to Source when Layers is
 * unset. It removes any existing output file. When ExportRelates is set, it expands the list with
 * related display tables and joined tables. Then, for each source, it makes Source the current
 * layer, reserves a unique output name, opens a row cursor and writes the rows. usedNames collects
 * those reserved names, so MakeUniqueName can avoid collisions between the tables of one export.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Editing.Attributes;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    internal class MapTableCollector : PointExportBase
    {
        public const int DefaultBatchSize = 31;

        /// <summary>
        /// Holds the name reserved for the source currently being written.
        /// </summary>
        protected string outputName;

        protected readonly HashSet<string> usedNames = new HashSet<string>();

        public IReadOnlyList<LayerFieldSource> Layers { get; set; }

        public bool ExportRelates { get; set; }

        public override string ExportName => StringResourceDecoder.Decrypt("", 62621);

        protected override void ValidateSettings()
        {
            // At least one of Source or Layers must be set. Layers takes precedence when both are
            // present.
            if (Source == null && Layers == null)
                throw new ArgumentException(StringResourceDecoder.Decrypt("", 61334));

            IReadOnlyList<LayerFieldSource> layers = Layers ?? new[] { Source };
            // The field limit is 16384 when an output file is named and DefaultLimit otherwise. A
            // source whose FieldNames is null is not checked.
            int maxFieldCount = string.IsNullOrEmpty(OutputPath) ? DefaultLimit : 16384;
            if (layers.Any(layer => layer.FieldNames != null && layer.FieldNames.Count > maxFieldCount))
                throw new InvalidOperationException(string.Format(Properties.Resources.TooManyFieldsFormat, (object)maxFieldCount));
        }

        internal override void RunExport(ICancelTracker cancelTracker)
        {
            long rowCount = 0;
            cancelTracker.SetMessage(Properties.Resources.PreparingExport);
            ValidateSettings();
            if (Layers == null)
                Layers = new[] { Source };

            // Removes any existing file at OutputPath before the exporter is created on that path.
            if (!string.IsNullOrEmpty(OutputPath) && File.Exists(OutputPath))
                File.Delete(OutputPath);

            cancelTracker.SetMessage(Properties.Resources.ExportingTablesMessage);
            cancelTracker.ThrowIfCancellationRequested();

            if (ExportRelates)
            {
                // Each original source comes first in the expanded list. After it come its related
                // display tables, in the reverse of the order returned, and then its joined
                // tables.
                var layers = new List<LayerFieldSource>();
                foreach (LayerFieldSource layer in Layers)
                {
                    layers.Add(layer);
                    // A failure while expanding one source is logged and does not stop the export.
                    // The source itself was already added, and any tables added before the failure
                    // are kept.
                    try
                    {
                        // Related tables are only gathered when an active map view exists. Joined
                        // tables are gathered either way.
                        Map map = MapView.Active?.Map;
                        if (map != null)
                        {
                            IDisplayTable displayTable = layer.DisplayTable;
                            if (displayTable != null)
                            {
                                IEnumerable<IDisplayTable> related = displayTable.GetRelatedDisplayTables(map, true).Reverse();
                                layers.AddRange(related.Select(table => new LayerFieldSource(new DisplayTableSource(table))));
                            }
                        }
                        IEnumerable<Table> joined = layer.Table.GetJoinedTables();
                        layers.AddRange(joined.Select(table => new LayerFieldSource(new TableSource(table))));
                    }
                    catch (Exception ex)
                    {
                        SingletonHolder0275.LogException(ex);
                    }
                }
                Layers = layers;
            }

            using (RowExporter exporter = new RowExporter(OutputPath))
            {
                foreach (LayerFieldSource layer in Layers)
                {
                    // Source is reassigned for each entry, so after the loop it refers to the last
                    // exported source.
                    Source = layer;
                    cancelTracker.SetMessage(Properties.Resources.ExportingTablesMessage);
                    outputName = MakeUniqueName(Source.Name);
                    using (RowCursor cursor = Source.GetRowCursor(out rowCount))
                    {
                        cancelTracker.ThrowIfCancellationRequested();
                        cancelTracker.InitCancelTracker(0L, 100L, 1L);
                        // Without an output path nothing is written, but the name is still
                        // reserved, so naming stays the same as with a file.
                        if (!string.IsNullOrEmpty(OutputPath))
                        {
                            IFieldDefinition[] fields = layer.GetFields(false).ToArray();
                            exporter.WriteRows(layer, outputName, fields, cancelTracker, ExportFieldAliases, ExportDomainDescriptions);
                        }
                        usedNames.Add(outputName);
                    }
                }
            }
        }

        /// <summary>
        /// Cuts the name to 26 characters and returns it if that name is not yet reserved.
        /// Otherwise it appends a separator and a counter starting at 1 until the result is free.
        /// For example, "Parcels" already used gives "Parcels" plus separator plus "1", so the
        /// result can be longer than 26 characters. The caller must add the returned name to
        /// usedNames itself.
        /// </summary>
        protected string MakeUniqueName(string name)
        {
            if (name.Length > 26)
                name = name.Substring(0, 26);
            if (!usedNames.Contains(name))
                return name;

            int index = 1;
            string candidate;
            while (usedNames.Contains(candidate = $"{name}{StringResourceDecoder.Decrypt("", 58757)}{index}"))
                index++;
            return candidate;
        }
    }
}
