/*
 * Shows system information as a bindable FlowDocument and saves it to a file the user picks. The
 * constructor passes itself and the nested dictionary to ViewModelBinder2.dowe. The save command
 * takes the document as its parameter, asks for a file name, and writes the whole document in a
 * format chosen by the file's extension.
 */
namespace SoldeVik.TelroDor.UI.Service.About;

using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Win32;
using System.Windows;
using System.IO;
using SoldeVik.TelroDor.Internal;

public class SystemInfoViewModel : BaseViewModel
{
  private ICommand _saveToFileCommand;
  private FlowDocument _flowDocument;

  public SystemInfoViewModel(IDictionary<string, IDictionary<string, string>> dict) : base()
  {
    ViewModelBinder2.dowe(this, dict);
  }

  public object SystemInfo { get; set; }

  public FlowDocument FlowDocument
  {
    get { return _flowDocument; }
    set { SetProperty(ref _flowDocument, value, nameof(FlowDocument)); }
  }

  public ICommand SaveToFileCommand
  {
    get
    {
      // The command is built on first access and then cached, so every binding shares one
      // instance.
      return _saveToFileCommand ?? (_saveToFileCommand = new RelayCommand(parameter =>
      {
        // A null parameter, or one that is not a FlowDocument, does nothing.
        if (!(parameter is FlowDocument flowDocument))
          return;
        var dialog = new SaveFileDialog();
        InstanceHolder4097.csow(dialog, SingletonHolder0998.dijg());
        bool? result = dialog.ShowDialog();

        // Both cancel (false) and closing the dialog (null) return here without touching the disk.
        if (!(result == true))
          return;

        TextRange textRange = new TextRange(
          flowDocument.ContentStart,
          flowDocument.ContentEnd);

        // File.Create creates or truncates the file before the extension is checked.
        using (FileStream fs = File.Create(dialog.FileName))
        {
          var extension = Path.GetExtension(dialog.FileName);
          // The string comparison is ordinal and case-sensitive, so ".RTF" does not match.
          if (extension.Equals(".rtf"))
            textRange.Save(fs, DataFormats.Rtf);
          if (extension.Equals(".txt"))
            textRange.Save(fs, DataFormats.Text);
        }
      }));
    }
  }
}
