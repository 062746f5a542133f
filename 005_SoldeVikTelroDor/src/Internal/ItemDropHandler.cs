/*
 * Turns items dragged onto a control into ItemDropped events, each carrying one path. OnDrop
 * handles three kinds of data: catalog clipboard items, shell file drops and table-of-contents
 * layers. Each path is checked with ItemFactory before it is raised. Layer paths are first
 * resolved through RaiseItemDroppedAsync on the QueuedTask thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using SoldeVik.TelroDor.UI;
using SoldeVik.TelroDor.UI.ViewModels;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Extensions;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using ArcGIS.Desktop.Core.Events;
using System.IO;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.DragDrop;
using ArcGIS.Desktop.Framework.Utilities;
using System.IO.Compression;
using ArcGIS.Desktop.Internal.Mapping.TOC;
using System.Windows.Interop;
using System.ComponentModel;
using GongSolutions.Wpf.DragDrop;


namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ItemDropHandler : DropHandlerBase, IDropSource
    {
        /// <summary>
        /// Raised once per accepted path, in drop order; subscribers get only the path string.
        /// </summary>
        public event EventHandler<PathEventArgs> ItemDropped;

        public override void OnDragOver(DropInfo dropInfo)
        {
            // Every drag is accepted without looking at its data, so filtering happens only in
            // OnDrop.
            dropInfo.Effects = System.Windows.DragDropEffects.Copy | System.Windows.DragDropEffects.Move | System.Windows.DragDropEffects.Scroll;
        }

        public override async void OnDrop(DropInfo dropInfo)
        {
            // Holds the last path seen; the check at the end uses it only to decide whether to
            // mark the drop handled.
            var layerNames = String.Empty;

            if (dropInfo.Data is List<ClipboardItem> clipboardItems)
            {
                foreach (var clipboardItem in clipboardItems)
                {
                    layerNames = clipboardItem.CatalogPath;
                    // A path ItemFactory cannot turn into an item ends the whole drop. Later items
                    // are not raised, and Handled is not set by the final check.
                    if (ItemFactory.Instance.Create(clipboardItem.CatalogPath, ItemFactory.ItemType.PathItem) == null)
                        return;

                    this.ItemDropped?.Invoke((object)this, new PathEventArgs { Path = layerNames });
                }
            }
            else if (dropInfo.DataObject.GetFormats().Contains(System.Windows.DataFormats.FileDrop))
            {
                foreach (var dropDataItem in dropInfo.Items)
                {
                    layerNames = dropDataItem.DataItem.ToString();
                    if (ItemFactory.Instance.Create(layerNames, ItemFactory.ItemType.PathItem) == null)
                        return;

                    this.ItemDropped?.Invoke((object)this, new PathEventArgs { Path = layerNames });
                }
            }
            else if (dropInfo.Data is ArcGIS.Desktop.Internal.Mapping.TOC.TOCDragPayload toc)
            {
                // Layers never fill layerNames, so this branch sets Handled itself, true whenever
                // the payload has members.
                dropInfo.Handled = toc.Members.Any();
                foreach (var member in toc.Members)
                {
                    // expand a group layer into its layers and stand-alone tables
                    if (member is GroupLayer gl)
                    {
                        foreach (var l in gl.GetLayersAsFlattenedList())
                        {
                            // The flattened list already holds the sublayers of nested groups, so
                            // the group entries themselves are skipped.
                            if (l is GroupLayer)
                                continue;
                            if (l == null)
                                continue;
                            // Each await finishes before the next layer starts, so events keep the
                            // table-of-contents order.
                            await RaiseItemDroppedAsync(l);
                        }
                        foreach (var sa in gl.StandaloneTables)
                        {
                            if (sa == null)
                                continue;
                            await RaiseItemDroppedAsync(sa);
                        }
                        continue;
                    }
                    await RaiseItemDroppedAsync(member);
                }
            }
            if (!String.IsNullOrEmpty(layerNames))
            {
                dropInfo.Handled = true;
            }
        }

        private async Task RaiseItemDroppedAsync(MapMember mapMember)
        {
            // The layer URI is looked up inside QueuedTask.Run; after the await, the check and the
            // event run back on the caller's context.
            var path = await QueuedTask.Run(() => MapHelper.FindLayerURI(mapMember), TaskCreationOptions.None);
            if (ItemFactory.Instance.Create(path, ItemFactory.ItemType.PathItem) == null)
                return;

            this.ItemDropped?.Invoke((object)this, new PathEventArgs { Path = path });
        }
    }
}
