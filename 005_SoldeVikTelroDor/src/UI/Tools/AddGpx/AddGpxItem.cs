using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Dialogs;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using System;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.UI.Tools.AddGpx;

public sealed class AddGpxItem : BaseCommandItem
{
    private readonly AddGpxController _controller;

    public AddGpxItem()
    {
        _controller = new AddGpxController();
        _controller.ImagesDirectoryChanged += ControllerOnImagesDirectoryChanged;
        Caption = "";
        TooltipHeading = "";
        LargeImage = AddGpxResources.LargeImage;
        SmallImage = AddGpxResources.SmallImage;
        InstanceId = Guid.NewGuid();
        DisabledTooltip = "";
        Description = "";
    }

    public override bool IsEnabled => _controller.CanLoadImagesNow;

    protected override async Task Invoke()
    {
        StatisticsLogger.RecordStart(StatisticsId, StatisticsPropertyType.Click);

        try
        {
            var files = Dialogs.OpenFiles(FrameworkApplication.Current.MainWindow,
                AddGpxResources.DialogTitle, AddGpxResources.FileFilter, true);
            if (files is not { Length: > 0 })
                return;

            var errors = new List<string>();
            await ProgressRunner.RunAsync(FrameworkApplication.Current.MainWindow,
                AddGpxResources.ProgressTitle, AddGpxResources.ProgressMessage, ct =>
                {
                    files.ProcessQueuedTask(ct, (path, ex) => errors.Add(path));
                    return Task.CompletedTask;
                });

            if (errors.Any())
            {
                MessageBox.Show(FrameworkApplication.Current.MainWindow,
                    "Following files could not be added to the map:\n\n" +
                    string.Join(TextUtils.NewLine, errors),
                    AddGpxResources.MessageCaption);
            }
        }
        finally
        {
            StatisticsLogger.RecordEnd(StatisticsId, false);
        }
    }

    protected override void Dispose()
    {
        _controller.ImagesDirectoryChanged -= ControllerOnImagesDirectoryChanged;
        base.Dispose();
    }

    private void ControllerOnImagesDirectoryChanged(object? sender, EventArgs e)
    {
        Tooltip = "";
    }
}
