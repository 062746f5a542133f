/*
 * Imports, adds, removes and renames RenamingDataset entries held in an ObservableCollection. The
 * import path shows a catalog dialog, turns each chosen item into a dataset and merges the valid
 * ones into the collection. Renaming sorts the entries by Dataset.Path and hands each to
 * RenameDatasetAsync with a sequence index, one after another. Each rename builds a mask pipeline
 * and stores its output in NewName.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using SoldeVik.TelroDor.Tools.Executors;
using static SoldeVik.TelroDor.Tools.Executors;

namespace SoldeVik.TelroDor.Internal
{
    static class RenamingDatasetUtils
    {
        static public IDropSource GetDefaultContext()
            => DropSourceFactory.CreateDefault();

        /// <summary>
        /// Returns false only when the collection started empty and a selected item is invalid;
        /// entries added before that item stay in the collection.
        /// </summary>
        static public bool TryImportDatasets(ObservableCollection<RenamingDataset> datasets)
        {
            var lastInitial = Module1.Current.Settings.XTools_LastInitialDirectory;
            // A non-empty stored location other than a bare UNC prefix is cut back to its parent
            // directory before it is used as the dialog's start.
            if (lastInitial != "")
                if (lastInitial != @"\\")
                    lastInitial = Path.GetDirectoryName(lastInitial);
            var op = new OpenItemDialog { InitialLocation = lastInitial };
            op.MultiSelect = true;
            op.ShowDialog();
            var l1 = new List<RenamingDataset>();
            foreach (var item in op.Items)
                l1.Add(item.AsDataset());
            // With existing entries, the union drops duplicates and the == check skips anything
            // already present, so only new valid items are appended.
            if (datasets.Count > 0)
            {
                var a = l1.ToArray();
                foreach (var ds in datasets.Union(a))
                {
                    if (!datasets.Any(d => d == ds))
                        if (ds.IsValid)
                            datasets.Add(ds);
                }
            }
            else
            {
                // With an empty collection, the loop stops at the first invalid item.
                foreach (var ds in l1)
                    if (ds.IsValid)
                        datasets.Add(ds);
                    else
                        return false;
            }
            return true;
        }

        static public void AddItemFromPath(ObservableCollection<RenamingDataset> datasets, string path)
        {
            var t = ItemFactory.Instance.Create(path, ItemFactory.ItemType.PathItem);
            if (t is not null)
                datasets.Add(t.AsDataset());
        }

        /// <summary>
        /// Casts the first element of value on each pass, so that element must be a RenamingDataset
        /// or the cast throws.
        /// </summary>
        static public void AddDatasetsFromObjects(ObservableCollection<RenamingDataset> datasets, ObservableCollection<object> value)
        {
            var count = value.Count;
            for (var i = 0; i < count; i++)
                datasets.Remove((RenamingDataset)value.First());
        }

        static public void AddRenamingResults(ObservableCollection<RenamingDataset> datasets, IEnumerable<RichTextBoxHelpers.RenamingResultInfo> results)
        {
            // Only successful results leave the collection, so failed or skipped datasets stay
            // listed.
            foreach (var r in results)
                if (r.Outcome == RichTextBoxHelpers.RenamingOutcome.Success)
                    datasets.Remove(r.Dataset);
        }

        static public async Task RenameGroupsAsync(RenamingProcessor.MaskSettings settings, ObservableCollection<RenamingDataset> datasets)
        {
            var toRename = datasets.OrderBy(e => e.Dataset.Path).ToList();
            // In Workspace mode the index restarts for each distinct Path: paths A, A, B get
            // indices 0, 1, 0. Otherwise it runs over the whole sorted list.
            if (settings.Sequence.Type.Equals(RenamingProcessor.MaskSettings.SequenceType.Workspace))
            {
                var datasetsByFgdb = toRename.GroupBy(e => e.Dataset.Path).ToList();
                foreach (var datasetByFgdb in datasetsByFgdb)
                {
                    for (var i = 0; i < datasetByFgdb.Count(); i++)
                        await RenameDatasetAsync(settings, datasetByFgdb.ToList().ElementAt(i), i);
                }
            }
            else
            {
                for (var i = 0; i < toRename.Count; i++)
                    await RenameDatasetAsync(settings, toRename[i], i);
            }
        }

        /// <summary>
        /// The pipeline is rebuilt on every call. A failure is logged and swallowed, so the
        /// caller's loop goes on to the next dataset.
        /// </summary>
        static public async Task RenameDatasetAsync(RenamingProcessor.MaskSettings settings, RenamingDataset dataset, int index)
        {
            var step = RenamingProcessor.MaskPipelineBuilder.Build(settings.Mask, settings.Sequence, settings.Replacement, settings.Case);
            try
            {
                var renamed = dataset;
                renamed.NewName = await step.ApplyAsync(dataset, index);
                dataset.UpdateStatus();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
    }
}
