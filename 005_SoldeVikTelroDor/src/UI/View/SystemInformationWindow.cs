/*
 * Shows a rich text document in InfoControl and lets the user copy it, save it to a file or close
 * the window. The copy handler puts a non-empty selection on the clipboard through the control
 * itself. Otherwise it copies the whole document as plain text, Unicode text and, when the range
 * supports it, RTF. The save handler picks the output format from the chosen file's extension.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO.MemoryMappedFiles;
using System.IO;

namespace SoldeVik.TelroDor.UI.View
{
    public partial class SystemInformationWindow : SoldeVik.TelroDor.MahApps.Metro.Controls.MetroWindow
    {
        public SystemInformationWindow()
        {
            InitializeComponent();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
        }

        private void SaveToClipboard_Button_Click(object sender, RoutedEventArgs e)
        {
            // A non-empty selection takes priority and is copied by the control itself, so the
            // whole-document formats below are built only when nothing is selected.
            if (!InfoControl.Selection.IsEmpty)
            {
                InfoControl.Copy();
                return;
            }

            FlowDocument sourceFlowDocument = InfoControl.Document;

            if (sourceFlowDocument == null)
                return;

            // The data object collects several formats of the same text, so a pasting program can
            // pick the richest one it understands.
            DataObject output = new DataObject();

            // Put the content into a TextRange
            TextRange sourceRange = new TextRange(sourceFlowDocument.ContentStart, sourceFlowDocument.ContentEnd);

            output.SetText(sourceRange.Text, TextDataFormat.Text);

            string unicodeContent = Encoding.UTF8.GetString(Encoding.Convert(Encoding.Default, Encoding.UTF8, Encoding.Default.GetBytes(sourceRange.Text)));
            output.SetText(unicodeContent, TextDataFormat.UnicodeText);

            if (sourceRange.CanSave(DataFormats.Rtf))
            {
                using (MemoryStream fileStream = new MemoryStream())
                {
                    sourceRange.Save(fileStream, DataFormats.Rtf, false);
                    // Saving leaves the stream position at the end, so it is rewound first;
                    // otherwise ReadToEnd would return an empty string.
                    fileStream.Seek(0, SeekOrigin.Begin);

                    using (StreamReader streamReader = new StreamReader(fileStream))
                    {
                        string rtfContent = streamReader.ReadToEnd();
                        output.SetText(rtfContent, TextDataFormat.Rtf);
                    }
                }
            }

            Clipboard.SetDataObject(output);
        }

        private void Close_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Closing happens at most once per command routing; an invocation already handled
            // elsewhere is ignored.
            if (e.Handled)
                return;

            e.Handled = true;
            this.Close();
        }

        private void Close_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The close command is always enabled, and marking it handled stops the query from
            // routing further.
            e.CanExecute = true;
            e.Handled = true;
        }

        private void SaveToFile_Click(object sender, RoutedEventArgs e)
        {
            FlowDocument sourceFlowDocument = InfoControl.Document;

            if (sourceFlowDocument == null)
                return;

            // Ask for the output file
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog()
            {
                Filter = Properties.Resources.XtSystemInformationWindow_SaveToFileFilter
            };

            if (saveFileDialog.ShowDialog(this) == true)
            {
                // Put the content into a TextRange
                TextRange tr = new TextRange(sourceFlowDocument.ContentStart, sourceFlowDocument.ContentEnd);

                using (FileStream fileStream = File.Create(saveFileDialog.FileName))
                {
                    var selectedLoadType = System.IO.Path.GetExtension(saveFileDialog.FileName);

                    // Only the exact lowercase extensions write content; for example, a name
                    // ending in ".RTF" or ".doc" leaves the newly created file empty.
                    if (selectedLoadType == ".rtf")
                    {
                        tr.Save(fileStream, DataFormats.Rtf);
                    }
                    else if (selectedLoadType == ".txt")
                    {
                        tr.Save(fileStream, DataFormats.Text);
                    }
                }
            }
            return;
        }

    }
}
