/*
 * Holds part of a window class, a template selector and two mouse gestures. ImportPathAsync may
 * first ask the user whether to continue, using the same dlhn check on the view model that
 * ConfirmDiscardAsync uses as its gate, and then loads the given path. ConfirmDiscardAsync runs
 * the view model's pending operation under a cancellable progress dialog. It gathers failures into
 * a timestamped log file and reports the outcome in a message dialog. The selector and the
 * gestures are independent of the window and only use the WPF types they derive from.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SoldeVik.TelroDor.Exceptions;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.UI.Dialogs;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.View
{
  public partial class DomainManagerWindow : MetroWindow, IScreenshotSource
  {
    private async Task ImportPathAsync(string path)
    {
      // When dllb holds, loadSubscription is handed to dlef before any prompt is shown or any
      // loading starts.
      if (SingletonHolder07210.dllb(SingletonHolder4998.dldz(this)))
      {
        SingletonHolder5027.dlef(loadSubscription);
      }
      if (SingletonHolder02811.dlhn(SingletonHolder4998.dldz(this)))
      {
        // FirstAuxiliary aborts the import. Affirmative continues only if dlhp returns true. Any
        // other result goes straight on to loading.
        MessageDialogResult dialogResult = await SingletonHolder05510.dljr(this);
        if (dialogResult == MessageDialogResult.FirstAuxiliary)
          return;
        if (dialogResult == MessageDialogResult.Affirmative && !await SingletonHolder02910.dlhp(this))
          return;
      }
      await SingletonHolder07310.dlld(SingletonHolder4998.dldz(this), path);
      // The follow-up call runs only when both checks hold after loading has finished.
      if (SingletonHolder02711.dlhl(SingletonHolder4998.dldz(this)) && SingletonHolder07210.dllb(SingletonHolder4998.dldz(this)))
      {
        await SingletonHolder07110.dlkz(this);
      }
    }

    private async Task<bool> ConfirmDiscardAsync()
    {
      // A true result lets the caller go on. False means a dialog was shown or the operation
      // failed or was cancelled.
      DomainManagerViewModel viewModel = SingletonHolder4998.dldz(this);
      if (viewModel == null || SingletonHolder01011.dlgd(viewModel))
        return true;
      // When dljp holds, the user only gets an information dialog and nothing is run.
      if (SingletonHolder05410.dljp(viewModel))
      {
        await InstanceHolder4867.deyz(this, SingletonHolder5114.dlex(viewModel), SingletonHolder07410.dllf(), MessageDialogStyle.Affirmative, null);
        return false;
      }
      if (!SingletonHolder02811.dlhn(viewModel))
        return true;

      SingletonHolder4968.dldt(closedByUserStatistics);
      string folder = StaticInstanceHolder418.crbu(Environment.SpecialFolder.ApplicationData);
      string text2 = StringResourceDecoder.Decrypt("", 58885);
      string text3 = StringResourceDecoder.Decrypt("", 59223);
      // The file name is StatisticsKey, a separator, the current time in a resource-defined
      // format, and a suffix, so runs at different times get different log names.
      string fileName = $"{StatisticsKey}{StringResourceDecoder.Decrypt("", 58780)}{DateTime.Now.ToString(StringResourceDecoder.Decrypt("", 60638))}{StringResourceDecoder.Decrypt("", 63551)}";
      string logPath = StaticHolder182.cwlo(folder, text2, text3, fileName);
      ProgressDialogController progressController = null;
      string errorMessage = null;
      List<string> errors = null;
      bool userCancelled = false;
      try
      {
        string title = SingletonHolder5114.dlex(viewModel);
        string message = SingletonHolder07510.dllh();
        progressController = await InstanceHolder4837.cuio(SoldeVik.TelroDor.UI.Common.Dialogs.DialogCoordinator.Instance, viewModel, title, message);
        InstanceHolder4875.cuiw(progressController);
        // The tracker is taken from the progress dialog, so cancelling there reaches the operation
        // as a UserCancelException inside the aggregate.
        MahappCancelTracker cancelTracker = InstanceHolder4885.cuiy(progressController);
        await SingletonHolder07610.dllj(viewModel, cancelTracker);
      }
      catch (AggregateException exception)
      {
        IEnumerable<Exception> enumerable = SingletonHolder2187.dbbz(SingletonHolder07710.dlll(exception));
        // Only the first inner exception is checked for cancellation. Dropping it means a plain
        // cancel leaves errors empty and writes no log.
        if (enumerable.FirstOrDefault() is UserCancelException)
        {
          userCancelled = true;
          enumerable = enumerable.Skip(1);
        }
        // errors stays null unless this branch runs, so the later FirstAuxiliary handler can
        // receive null.
        errors = enumerable.Select((Exception inner) => StaticInstanceHolder034.cpyg(inner)).ToList();
        if (errors.Any())
        {
          try
          {
            SingletonHolder07810.dlln(logPath, errors, StaticInstanceHolder074.cqbi());
            // On a successful write the message ends with the log path. If writing the log throws,
            // the message becomes the text of that exception instead.
            errorMessage = SingletonHolder1305.Join2(SingletonHolder07910.dllp(), StringResourceDecoder.Decrypt("", 63403), logPath);
            foreach (Exception inner in enumerable)
              SingletonHolder08210.dllv(inner);
          }
          catch (Exception ex)
          {
            SingletonHolder0384.cnit(ex, StringResourceDecoder.Decrypt("", 59646));
            errorMessage = StaticInstanceHolder034.cpyg(ex);
          }
        }
      }
      catch (Exception ex2)
      {
        SingletonHolder0384.cnit(ex2, StringResourceDecoder.Decrypt("", 59090));
        errorMessage = StaticInstanceHolder034.cpyg(ex2);
      }
      // The progress dialog is closed before any result dialog opens. The controller is non-null
      // only if the dialog actually opened.
      if (progressController != null)
      {
        await InstanceHolder4945.cujk(progressController);
      }
      // Every failure path that set errorMessage ends in this branch, which always returns false.
      if (!SingletonHolder2215.cnwv(errorMessage))
      {
        MessageDialogStyle dialogStyle = MessageDialogStyle.Affirmative;
        MetroDialogSettings dialogSettings = null;
        // The three-button dialog is offered only when cpas accepts the log path. Otherwise a
        // single OK button is shown.
        if (Slot243.cpas(logPath))
        {
          dialogStyle = MessageDialogStyle.AffirmativeAndNegativeAndSingleAuxiliary;
          dialogSettings = new MetroDialogSettings
          {
            ColorScheme = MetroDialogColorScheme.Accented,
            AffirmativeButtonText = SingletonHolder08310.dllx(),
            NegativeButtonText = SingletonHolder08410.dllz(),
            FirstAuxiliaryButtonText = SingletonHolder08510.dlmb()
          };
        }
        if (userCancelled)
        {
          errorMessage = SingletonHolder1305.Join2(SingletonHolder08610.dlmd(), StringResourceDecoder.Decrypt("", 63403), errorMessage);
        }
        MessageDialogResult dialogResult = await InstanceHolder4867.deyz(this, SingletonHolder5114.dlex(viewModel), errorMessage, dialogStyle, dialogSettings);
        if (dialogResult == MessageDialogResult.Negative)
        {
          // UseShellExecute opens the log with the program associated with its file type.
          Process.Start(new ProcessStartInfo
          {
            FileName = logPath,
            UseShellExecute = true
          });
        }
        else if (dialogResult == MessageDialogResult.FirstAuxiliary)
        {
          await SingletonHolder08710.dlmf(viewModel, errors);
        }
        return false;
      }
      // Example: when the user cancels and there are no other errors, errorMessage stays null, so
      // the cancel text is shown and the method returns false.
      string content = (userCancelled ? SingletonHolder08610.dlmd() : kde.cukg());
      await InstanceHolder4867.deyz(this, SingletonHolder5114.dlex(viewModel), content, MessageDialogStyle.Affirmative, null);
      return !userCancelled;
    }
  }

  internal sealed class UsageItemDataTemplateSelector : DataTemplateSelector
  {
    public DataTemplate UsageFieldDataTemplate { get; set; }

    public DataTemplate UsageSubtypeRootDataTemplate { get; set; }

    /// <summary>
    /// A known view model type yields its template property, which is null if it was never set. Any
    /// other item, a null item or a container that is not a FrameworkElement falls back to the base
    /// selector.
    /// </summary>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      if (container is FrameworkElement && item != null)
      {
        if (item is DomainUsageFieldViewModel)
          return UsageFieldDataTemplate;
        if (item is DomainUsageSubtypeRootViewModel)
          return UsageSubtypeRootDataTemplate;
      }
      return base.SelectTemplate(item, container);
    }
  }

  public class XButton1Click : MouseGesture
  {
    public XButton1Click()
    {
    }

    public XButton1Click(MouseAction mouseAction)
      : base(mouseAction)
    {
    }

    public XButton1Click(MouseAction mouseAction, ModifierKeys modifiers)
      : base(mouseAction, modifiers)
    {
    }

    /// <summary>
    /// MouseAction is never checked, so the gesture matches both press and release of XButton1.
    /// Modifiers must equal the current keyboard state exactly: with Modifiers None, holding Ctrl
    /// stops the match.
    /// </summary>
    public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
    {
      if (inputEventArgs is MouseButtonEventArgs mouseArgs && mouseArgs.ChangedButton == MouseButton.XButton1)
        return Modifiers == Keyboard.Modifiers;
      return false;
    }
  }

  public class XButton2Click : MouseGesture
  {
    public XButton2Click()
    {
    }

    public XButton2Click(MouseAction mouseAction)
      : base(mouseAction)
    {
    }

    public XButton2Click(MouseAction mouseAction, ModifierKeys modifiers)
      : base(mouseAction, modifiers)
    {
    }

    /// <summary>
    /// Same rule as XButton1Click, applied to XButton2: both press and release match, and the
    /// modifiers must be exactly equal.
    /// </summary>
    public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
    {
      if (inputEventArgs is MouseButtonEventArgs mouseArgs && mouseArgs.ChangedButton == MouseButton.XButton2)
        return Modifiers == Keyboard.Modifiers;
      return false;
    }
  }
}
