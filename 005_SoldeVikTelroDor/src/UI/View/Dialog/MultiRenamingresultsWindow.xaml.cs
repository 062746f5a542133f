/*
 * Shows the log of a renaming run in a rich-text box and lets the user save it to a file, undo the
 * renaming, or close the window. The constructor stores the log box in the static
 * RichTextBoxHelpers.Editor, so code using that helper targets this window's log. The close
 * handler clears the log through that same helper. The undo handler hands the work to the
 * processor passed into the constructor.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.Win32;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View.Dialog
{
    public partial class MultiRenamingResultsWindow : MetroWindow
    {
        /// <summary>
        /// Processor whose results this window reports; UndoResults is called on it once the user
        /// confirms undo.
        /// </summary>
        public RenamingProcessor _executor;

        public event EventHandler OnCloseButton_Click = delegate
        {
        };

        public MultiRenamingResultsWindow(RenamingProcessor exec)
        {
            InitializeComponent();
            _executor = exec;
            // The close handler reads the box back from this static slot rather than from the
            // field.
            RichTextBoxHelpers.Editor = LogRichTextBox;
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                AddExtension = true,
                CheckFileExists = false,
                CheckPathExists = true,
                CreatePrompt = false,
                OverwritePrompt = true,
                Filter = StringResourceDecoder.Decrypt("", 60546)
            };
            // ShowDialog returns a nullable bool, so both false and null abort the save.
            if (saveFileDialog.ShowDialog(this) != true)
            {
                return;
            }
            try
            {
                RichTextBox richTextBox = LogRichTextBox;
                TextRange textRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
                // FileMode.Create truncates an existing file; the overwrite prompt above is the
                // only check before that.
                using (FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create))
                {
                    // FilterIndex is 1-based, so the second filter entry saves RTF and any other
                    // choice saves plain text.
                    if (saveFileDialog.FilterIndex == 2)
                    {
                        textRange.Save(fileStream, DataFormats.Rtf);
                    }
                    else
                    {
                        textRange.Save(fileStream, DataFormats.Text, preserveTextElements: true);
                    }
                    fileStream.Close();
                }
            }
            catch
            {
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            RichTextBox richTextBox = RichTextBoxHelpers.Editor;
            string empty = string.Empty;
            richTextBox.SetText(empty);
            // Listeners are notified after the log is cleared but before the window closes.
            OnCloseButton_Click?.Invoke(this, e);
            Close();
        }

        private void UndoButton_Click(object sender, RoutedEventArgs e)
        {
            // Only an explicit No cancels; Yes undoes the renaming and then closes the window.
            if (System.Windows.Forms.MessageBox.Show(SoldeVik.TelroDor.Properties.Resources.RenamingUndoQuestion, SoldeVik.TelroDor.Properties.Resources.RenamingUndoCaption, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }
            _executor.UndoResults();
            Close();
        }
    }
}
