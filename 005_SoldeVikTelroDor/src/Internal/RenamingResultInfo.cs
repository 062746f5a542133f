/*
 * Formats the outcomes of renaming operations and writes text into a WPF RichTextBox. Result
 * records are built only through the two factory methods on RenamingResultInfo, then turned into a
 * title or a one-line message, and ReportResult copies the outcome back onto the dataset. The
 * append helpers share the static Editor field, which must be assigned before they run; the
 * extension methods instead take the box as an argument.
 */
using System;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using SoldeVik.TelroDor.Tools.Executors;

namespace SoldeVik.TelroDor.Internal
{
    public static class RichTextBoxHelpers
    {
        /// <summary>
        /// Shared target of AppendLastParagraph and AppendColoredText; while it is null, both throw
        /// NullReferenceException.
        /// </summary>
        public static RichTextBox Editor;

        /// <summary>
        /// Picks a prefix by outcome, then quotes both names; with 'a', 'b' and ErrorMessage 'x'
        /// the text ends in ": 'a' -&gt; 'b' (x)". The parenthesised part is dropped when
        /// ErrorMessage is null or empty.
        /// </summary>
        public static string GetResultMessage(RichTextBoxHelpers.RenamingResultInfo a)
        {
            string prefix;
            switch (a.RenamingResult)
            {
                case RichTextBoxHelpers.RenamingOutcome.Success:
                    prefix = "";
                    break;
                case RichTextBoxHelpers.RenamingOutcome.Error:
                    prefix = "";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            if ((!string.IsNullOrEmpty(a.ErrorMessage)))
            {
                return string.Format("{0}: \'{1}\' -> \'{2}\' ({3})", prefix, a.PreviousName, a.NewName, a.ErrorMessage);
            }
            return string.Format("{0}: \'{1}\' -> \'{2}\'", prefix, a.PreviousName, a.NewName);
        }

        public static string GetResultTitle(RichTextBoxHelpers.RenamingResultInfo a)
        {
            switch (a.RenamingResult)
            {
                case RichTextBoxHelpers.RenamingOutcome.Success:
                    return "";
                case RichTextBoxHelpers.RenamingOutcome.Error:
                    return "";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Writes the outcome onto the dataset the record was built from.
        /// </summary>
        public static void ReportResult(RichTextBoxHelpers.RenamingResultInfo a)
        {
            a.RenamingDataset.Result = a.RenamingResult;
        }

        /// <summary>
        /// Writes a at the document end, coloured by b through SetForeground, then adds a LineBreak
        /// only if the last block is a Paragraph.
        /// </summary>
        public static void AppendLastParagraph(string a, string b)
        {
            Editor.SetForeground(a, b);
            var z = Editor.Document.Blocks.LastBlock as Paragraph;
            if ((z == null))
                return;
            z.Inlines.Add(new LineBreak());
        }

        /// <summary>
        /// Creates a paragraph when the last block isn't one, so the run and its LineBreak always
        /// have a place; a colour string that ColorConverter can't parse throws to the caller.
        /// </summary>
        public static void AppendColoredText(string a, string b)
        {
            Color c;
            Paragraph z = Editor.Document.Blocks.LastBlock as Paragraph;
            if ((z == null)) {
                z = new Paragraph();
                Editor.Document.Blocks.Add(z);
            }
            Run run1 = new Run(a);
            c = ((Color)System.Windows.Media.ColorConverter.ConvertFromString(b));
            run1.Foreground = new SolidColorBrush(c);
            z.Inlines.Add(run1);
            z.Inlines.Add(new LineBreak());
        }

        /// <summary>
        /// Clears every block first, so the box then holds one paragraph containing b.
        /// </summary>
        public static void SetText(this RichTextBox a, string b)
        {
            a.Document.Blocks.Clear();
            a.Document.Blocks.Add(new Paragraph(new Run(b)));
        }

        public static string GetText(this RichTextBox a)
        {
            // Spans the whole document, so line-end characters between paragraphs are included.
            return new TextRange(a.Document.ContentStart, a.Document.ContentEnd).Text;
        }

        public static void SetForeground(this RichTextBox a, string b, string c)
        {
            BrushConverter bc = new BrushConverter();
            // An empty range at ContentEnd: assigning Text inserts b there, and the range then
            // covers the inserted text, so only that text gets the brush.
            var z = new TextRange(a.Document.ContentEnd, a.Document.ContentEnd);
            z.Text = b;
            var brush_range = z;
            // A colour string that BrushConverter rejects is ignored, leaving the inserted text in
            // the inherited foreground.
            try {
                brush_range.ApplyPropertyValue(TextElement.ForegroundProperty, bc.ConvertFromString(c));
            } catch (FormatException) {
            }
        }

        public sealed class RenamingResultInfo
        {
            /// <summary>
            /// Private, so instances come only from the factory methods.
            /// </summary>
            private RenamingResultInfo()
            {
            }
            public RenamingDataset RenamingDataset { get; private set; }
            public string PreviousName { get; private set; }
            public string NewName { get; private set; }
            public RichTextBoxHelpers.RenamingOutcome RenamingResult { get; private set; }
            public string ErrorMessage { get; private set; }
            public static RichTextBoxHelpers.RenamingResultInfo CreateSuccessfulResultInfo(RenamingDataset renamingDataset)
            {
                if ((renamingDataset == null))
                    throw new ArgumentNullException("renamingDataset");
                // Requires a non-null, non-empty OriginalName; NewName is copied unchecked.
                if ((renamingDataset.OriginalName == null))
                    throw new ArgumentNullException("renamingDataset");
                if ((renamingDataset.OriginalName.Length == 0))
                    throw new ArgumentOutOfRangeException("renamingDataset", "Renaming dataset\'s new name can\'t be empty.");
                RenamingResultInfo newResult = new RenamingResultInfo();
                newResult.RenamingDataset = renamingDataset;
                newResult.RenamingResult = RenamingOutcome.Success;
                newResult.PreviousName = renamingDataset.OriginalName;
                newResult.NewName = renamingDataset.NewName;
                return newResult;
            }
            /// <summary>
            /// Checks only the dataset; a null or empty errorMessage makes GetResultMessage leave
            /// out the parenthesis.
            /// </summary>
            public static RichTextBoxHelpers.RenamingResultInfo CreateFailedResultInfo(RenamingDataset renamingDataset, string errorMessage)
            {
                if ((renamingDataset == null))
                    throw new ArgumentNullException("renamingDataset");
                RenamingResultInfo newResult = new RenamingResultInfo();
                newResult.RenamingDataset = renamingDataset;
                newResult.RenamingResult = RenamingOutcome.Error;
                newResult.PreviousName = renamingDataset.OriginalName;
                newResult.NewName = renamingDataset.NewName;
                newResult.ErrorMessage = errorMessage;
                return newResult;
            }
        }

        public enum RenamingOutcome
        {
            Success,
            Error
        }
    }
}
