using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.DragDrop;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Joins a window to the drop handler that takes what is dropped on it: while the window is open it accepts drops, and each drag over
/// it and drop on it is handed to the handler as the host hands drops to its panes (catalog items as the data, dropped files as the items).
/// </summary>
internal sealed class DragDropManager
{
    private readonly Dictionary<Window, DropHandlerBase> _handlers = new Dictionary<Window, DropHandlerBase>();

    public static DragDropManager Instance { get; } = new DragDropManager();

    public void Register(Window window, DropHandlerBase handler)
    {
        _handlers[window] = handler;
        window.AllowDrop = true;
        window.DragOver += OnDragOver;
        window.Drop += OnDrop;
        window.Closed += OnClosed;
    }

    private void OnDragOver(object sender, DragEventArgs e)
    {
        if (!_handlers.TryGetValue((Window)sender, out var handler))
            return;
        var info = CreateDropInfo(e);
        handler.OnDragOver(info);
        e.Effects = info.Effects;
        e.Handled = true;
    }

    private void OnDrop(object sender, DragEventArgs e)
    {
        if (!_handlers.TryGetValue((Window)sender, out var handler))
            return;
        var info = CreateDropInfo(e);
        handler.OnDrop(info);
        e.Handled = info.Handled;
    }

    private void OnClosed(object sender, EventArgs e)
    {
        var window = (Window)sender;
        window.DragOver -= OnDragOver;
        window.Drop -= OnDrop;
        window.Closed -= OnClosed;
        _handlers.Remove(window);
    }

    private static DropInfo CreateDropInfo(DragEventArgs e)
    {
        var files = e.Data.GetDataPresent(DataFormats.FileDrop) ? (string[])e.Data.GetData(DataFormats.FileDrop) : Array.Empty<string>();
        return new DropInfo(e.Data, files.Select(file => new DropDataItem(file)), e.Data.GetData(typeof(List<ClipboardItem>)));
    }
}
