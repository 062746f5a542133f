/*
 * Command that lets the user pick one or more files and adds them to the active map through
 * AddGpxController while a progress display runs, then lists every failed path in one message box.
 * It is enabled only while the controller reports an active map view, and it re-evaluates that
 * whenever the controller raises StateChanged. Each invocation records a start statistic and an
 * end statistic. The end statistic is recorded in a finally block, so it is written even after a
 * cancelled dialog or an escaping exception.
 */
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Dialogs;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.GPX.AddGpx;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.UI.Tools.AddGpx;

public sealed class AddGpxItem : BaseCommandItem
{
    private readonly AddGpxController _controller;

    public AddGpxItem()
    {
        _controller = new AddGpxController();
        // Keeps IsEnabled current; Dispose removes the handler so the controller stops referencing
        // this command.
        _controller.StateChanged += ControllerOnImagesDirectoryChanged;
        Caption = "";
        ID = nameof(AddGpxItem);
        Description = "";
    }

    public override bool IsEnabled => _controller.HasActiveMapView;

    protected override async Task Invoke()
    {
        SingletonHolder2255.RecordStart(ID, StatisticsPropertyType.Click);

        try
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Title = Caption, Multiselect = true };
            // A cancelled or closed dialog gives null, which the next check treats like an empty
            // selection and returns before any work is done.
            var files = dialog.ShowDialog() == true ? dialog.FileNames : null;
            if (files is not { Length: > 0 })
                return;

            // Collects only the paths whose callback reported an exception; the exception itself
            // is discarded.
            var errors = new List<string>();
            await ProgressTaskRunner.RunWithProgressAsync(
                Caption, AddGpxResources.ProgressMessage, ct =>
                {
                    // Runs synchronously inside the progress task and passes its cancellation
                    // token on; the completed task is returned only after the call returns.
                    AddGpxController.AddGpxFiles(files, ct, (path, ex) => errors.Add(path));
                    return Task.CompletedTask;
                });

            if (errors.Any())
            {
                // For failures on a.gpx and b.gpx the message shows the header line, a blank line,
                // then each path on its own line.
                MessageBox.Show(
                    "Following files could not be added to the map:\n\n" +
                    string.Join(Environment.NewLine, errors),
                    Caption);
            }
        }
        finally
        {
            SingletonHolder2265.RecordEnd(ID, false, Array.Empty<StatisticsPropertyType>());
        }
    }

    protected override void Dispose()
    {
        _controller.StateChanged -= ControllerOnImagesDirectoryChanged;
        base.Dispose();
    }

    private void ControllerOnImagesDirectoryChanged(object? sender, EventArgs e)
    {
        OnPropertyChanged(nameof(IsEnabled));
    }
}
