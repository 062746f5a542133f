/*
 * Option that offers two screenshot commands for the window passed as the command parameter: one
 * saves a PNG file and one copies the image to the clipboard. Both count a statistic when a
 * component name was given. Both capture through TakeScreenshot, which prefers what the window
 * exposes as an IScreenshotSource. Both turn any exception into a logged error and an accented
 * error dialog.
 */
using ArcGIS.Desktop.Framework.Threading.Tasks;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.View.Screenshot;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.UI.Dialogs;

namespace SoldeVik.TelroDor.UI.Common.Options
{
  internal sealed class ScreenshotOption : IOption
  {
    private readonly string _componentName;
    /// <summary>
    /// Both commands are created on first access and then reused.
    /// </summary>
    private ICommand _screenshotToFileCommand;
    private ICommand _screenshotToClipboardCommand;

    public ScreenshotOption(string componentName)
    {
      _componentName = componentName;
    }

    public string Name
    {
      get { return "Screenshot"; }
    }

    public string Description
    {
      get { return "Screenshot"; }
    }

    public ICommand Command
    {
      // This option has no single command; callers bind ScreenshotToFileCommand or
      // ScreenshotToClipboardCommand instead.
      get { throw new NotSupportedException(); }
    }

    public ICommand ScreenshotToFileCommand
    {
      get
      {
        // The parameter is cast with as, so anything other than a MetroWindow arrives as null;
        // CanExecute is always true.
        return _screenshotToFileCommand ?? (_screenshotToFileCommand = new RelayCommand2(
                 x => ScreenshotToFile(x as MetroWindow),
                 _ => true));
      }
    }

    private void ScreenshotToFile(MetroWindow parentWindow)
    {
      // The count is raised before the dialog opens, so a cancelled save is counted too.
      if (!string.IsNullOrEmpty(_componentName))
        StatisticsManager.IncreaseValue(_componentName, StatisticsPropertyType.ScreenshotToFile);

      // message stays null unless an exception is caught, and that alone decides whether the error
      // dialog is shown.
      string message = null;
      string fileName = null;
      try
      {
        var dlg = new Microsoft.Win32.SaveFileDialog();
        dlg.OverwritePrompt = true;
        // With AddExtension off, a name typed without ".png" is saved exactly as typed.
        dlg.AddExtension = false;
        dlg.CheckPathExists = true;
        dlg.CheckFileExists = false;
        dlg.Filter = $"{$"{Resources.PngImage}|*.png"}|{Resources.AllFiles}|*.*";
        dlg.ValidateNames = true;
        dlg.Title = Resources.SelectImageFileMessage;
        // ShowDialog returns bool?, so both true and null count as confirmation. The capture
        // happens only after the dialog has closed.
        if (dlg.ShowDialog(parentWindow) != false)
        {
          var screenshot = TakeScreenshot(parentWindow);
          fileName = dlg.FileName;
          
          PngBitmapEncoder encoder = new PngBitmapEncoder();
          encoder.Frames.Add(BitmapFrame.Create(screenshot));
          // File.Create replaces an existing file; the user has already confirmed that through
          // OverwritePrompt.
          using (Stream stm = File.Create(fileName))
          {
            encoder.Save(stm);
          }
        }
      }
      catch (Exception ex)
      {
        // fileName is still null here if the failure happened before a file was chosen.
        Log.Error(ex, Resources.SavingScreenshotErrorMessage, new object[] { fileName });
        message = StaticInstanceHolder034.GetErrorMessage(ex);
      }

      if (!string.IsNullOrEmpty(message))
      {
        var settings = new MetroDialogSettings { ColorScheme = MetroDialogColorScheme.Accented };
        // The returned task is not awaited, so the method returns while the message is still on
        // screen.
        DialogCoordinator.Instance.ShowMessageAsync(
          parentWindow, Strings.ErrorTitle,
          string.Format(Resources.ScreenshotErrorMessage, message),
          MessageDialogStyle.Affirmative, settings);
      }
    }

    public ICommand ScreenshotToClipboardCommand
    {
      get
      {
        return
          _screenshotToClipboardCommand ?? (_screenshotToClipboardCommand = new RelayCommand2(
            x => ScreenshotToClipboard(x as MetroWindow),
            _ => true));
      }
    }

    private void ScreenshotToClipboard(MetroWindow parentWindow)
    {
      if (!string.IsNullOrEmpty(_componentName))
        StatisticsManager.IncreaseValue(_componentName, StatisticsPropertyType.ScreenshotToClipboard);

      string message = null;
      try
      {
        var screenshot = TakeScreenshot(parentWindow);

        var dataObject = new DataObject();
        dataObject.SetImage(screenshot);
        // SetDataObject without a copy flag leaves the data tied to this process, so it may not
        // survive after the application exits.
        Clipboard.SetDataObject(dataObject);
      }
      catch (Exception ex)
      {
        Log.Error(ex, Resources.CopyScreenshotErrorMessage);
        message = StaticInstanceHolder034.GetErrorMessage(ex);
      }

      if (!string.IsNullOrEmpty(message))
      {
        var settings = new MetroDialogSettings { ColorScheme = MetroDialogColorScheme.Accented };
        DialogCoordinator.Instance.ShowMessageAsync(
          parentWindow, Strings.ErrorTitle,
          string.Format(Resources.ScreenshotErrorMessage, message),
          MessageDialogStyle.Affirmative, settings);
      }
    }

    /// <summary>
    /// Capture order: the source's ScreenshotElement, then its ScreenshotDescriptor, and the whole
    /// window when the window is not a source or both are null.
    /// </summary>
    private static RenderTargetBitmap TakeScreenshot(MetroWindow parentWindow)
    {
      var source = parentWindow as IScreenshotSource;
      if (source != null)
      {
        var element = source.ScreenshotElement;
        if (element != null)
          return XtScreenshot.Take(element);

        var descriptor = source.ScreenshotDescriptor;
        if (descriptor != null)
          return XtScreenshot.Take(descriptor);
      }

      return XtScreenshot.Take(parentWindow);
    }
  }
}
