/*
 * Turns dragged catalog items or Windows file drops into data sources for an ArcGIS Desktop item
 * source. The provider hands out an ItemDropHandler tied to itself. The handler checks each path
 * with IsSupportedPath on drag-over and again on drop, passes the accepted paths and the provider
 * to an async helper, and raises DataSourcesDropped with the resulting array. LoadItemAsync builds
 * a single data source through CreateDataSource.
 */
using System;

using System.Windows;

namespace SoldeVik.TelroDor.Internal
{
    using System.Collections.Generic;

    using ArcGIS.Desktop.Core;
    using ArcGIS.Desktop.Framework.Contracts;
    using ArcGIS.Desktop.Framework.DragDrop;

    public sealed class ItemDropProvider : ItemSourceBase
    {
        public override IDataSourceDropTarget GetDropTarget()
        {
        return new ItemDropHandler(this);
        }

        public override string GetTitle()
        {
        return Slot061.coms();
        }

        internal override System.Threading.Tasks.Task<IDataSource> LoadItemAsync(string path)
        {
        // CreateDataSource runs synchronously, so its result is wrapped in an already completed
        // task.
        return System.Threading.Tasks.Task.FromResult<IDataSource>(CreateDataSource(path));
        }

        /// <summary>
        /// The checks run in order and the first match wins: the first check selects FileGDB mode,
        /// the case-insensitive comparison with a decoded string selects SDEDBIR mode, and anything
        /// else goes to a separate helper.
        /// </summary>
        private static IDataSource CreateDataSource(string path)
        {
        if (InstanceHolder4717.cuhq(path))
        {
        return SingletonHolder2712.elnr(path, UpdateMode.FileGDB);
        }

        if (InstanceHolder4727.cuhs(path, StringResourceDecoder.Decrypt("", 61162), System.StringComparison.OrdinalIgnoreCase))
        {
        return SingletonHolder2712.elnr(path, UpdateMode.SDEDBIR);
        }

        return SingletonHolder2772.elod(path);

        }

        public ItemDropProvider()
        {
        }

internal class ItemDropHandler : DropHandlerBase, IDataSourceDropTarget
        {
        private readonly ItemSourceBase _provider;

        public event DataSourcesDroppedHandler DataSourcesDropped;

        public ItemDropHandler(ItemSourceBase provider)
        {
        _provider = provider;
        }

        /// <summary>
        /// Effects is set as soon as one supported path is found and is left unchanged if none is.
        /// When a catalog item list is present, it is the only thing checked and the file-drop
        /// format is never examined.
        /// </summary>
        public override void OnDragOver(DropInfo dropInfo)
        {
        object data = dropInfo.Data;

        var items = data as List<ClipboardItem>;

        if (items != null)
        {
        foreach (ClipboardItem item in items)
        {
        if (IsSupportedPath(item.CatalogPath))
        {
        dropInfo.Effects = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll;
        return;
        }
        }

        return;
        }

        var dataObject = data as System.Windows.IDataObject;

        if (dataObject == null || !dataObject.GetDataPresent(System.Windows.DataFormats.FileDrop))
        {
        return;
        }

        var files = dataObject.GetData(System.Windows.DataFormats.FileDrop) as string[];

        if (files == null)
        {
        return;
        }

        for (int index = 0; index < files.Length; index++)
        {
        if (IsSupportedPath(files[index]))
        {
        dropInfo.Effects = DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Scroll;
        return;
        }
        }
        }

        public override async void OnDrop(DropInfo dropInfo)
        {
        var paths = new List<string>();

        object data = dropInfo.Data;

        var items = data as List<ClipboardItem>;

        if (items != null)
        {
        foreach (ClipboardItem item in items)
        {
        string path = item.CatalogPath;

        if (IsSupportedPath(path))
        {
        paths.Add(path);
        }
        }
        }
        else
        {
        var dataObject = data as System.Windows.IDataObject;

        if (dataObject != null)
        {
        if (dataObject.GetDataPresent(System.Windows.DataFormats.FileDrop))
        {
        var files = dataObject.GetData(System.Windows.DataFormats.FileDrop) as string[];

        if (files != null)
        {
        foreach (string file in files)
        {
        if (IsSupportedPath(file))
        {
        paths.Add(file);
        }
        }
        }
        }
        }
        }

        // With no supported paths, the helper is never called, no event fires and Handled stays
        // false.
        if (paths.Count == 0)
        {
        return;
        }

        IDataSource[] dataSources = await SingletonHolder2632.elnb(_provider, paths.ToArray());

        // Copying the delegate first means a subscriber removed after the null check cannot cause
        // a null invocation.
        DataSourcesDroppedHandler handler = DataSourcesDropped;
        if (handler != null)
        {
        handler(dataSources);
        }

        dropInfo.Handled = true;
        }

        /// <summary>
        /// A path is rejected if the factory returns no item, if the helper check on the item
        /// holds, or if a value taken from the item matches the comparison with the decoded string.
        /// Every other path is accepted.
        /// </summary>
        private static bool IsSupportedPath(string path)
        {
        Item item = ItemFactory.Instance.Create(path, ItemFactory.ItemType.PathItem);

        if (item == null || SelfHolder1172.dusa(item))
        {
        return false;
        }

        if (SingletonHolder2225.cnwx(Slot067.cone(item), StringResourceDecoder.Decrypt("", 57911)))
        {
        return false;
        }

        return true;
        }
}}
        
}
