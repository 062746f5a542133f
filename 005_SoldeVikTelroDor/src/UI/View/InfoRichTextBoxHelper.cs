/*
 * Renders a nested string dictionary into a RichTextBox through an attached property: each outer
 * entry becomes an accent-coloured heading followed by a two-column table of its inner key/value
 * pairs. Setting the property triggers a change callback, which reads sizes, padding and a cell
 * brush from the enclosing MetroWindow's resources when they are present and otherwise uses
 * built-in defaults. The callback then builds a new FlowDocument and assigns it to the box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.MahApps.Metro;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.View
{
    public static class InfoRichTextBoxHelper
    {
        #region public DependencyProperty Document
        /// <summary>
        /// Typed as object, so any value can be set, but only an IDictionary&lt;string,
        /// IDictionary&lt;string, string&gt;&gt; on a RichTextBox produces output; anything else
        /// leaves the current document untouched.
        /// </summary>
        public static readonly DependencyProperty DocumentProperty =
            DependencyProperty.RegisterAttached("Document", typeof(object), typeof(InfoRichTextBoxHelper), new PropertyMetadata(true, OnDocumentChanged));

        [AttachedPropertyBrowsableForType(typeof(RichTextBox))]
        public static object GetDocument(DependencyObject obj)
        {
            return obj.GetValue(DocumentProperty);
        }

        public static void SetDocument(DependencyObject obj, object value)
        {
            obj.SetValue(DocumentProperty, value);
        }
        #endregion

        private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rtb = d as RichTextBox;
            if (rtb == null) return;

            var dictionaries = e.NewValue as IDictionary<string, IDictionary<string, string>>;
            if (dictionaries == null) return;

            // These defaults apply when the box has no MetroWindow ancestor or the window lacks a
            // resource; a resource of the wrong type makes the double casts throw.
            var fontsize = 24d;
            var cellfontsize = 15d;
            var headerpadding = 5d;
            var rowpadding = 20d;
            Brush cellbrush = new SolidColorBrush(Color.FromRgb(255, 255, 255));

            var panel = TreeHelper.TryFindParent<MetroWindow>(d);
            if (panel != null)
            {
                if (panel.Resources.Contains(""))
                {
                    fontsize = (double)panel.Resources[""];
                }
                if (panel.Resources.Contains(""))
                {
                    cellfontsize = (double)panel.Resources[""];
                }
                if (panel.Resources.Contains(""))
                {
                    cellbrush = panel.Resources[""] as Brush;
                }
                if (panel.Resources.Contains(""))
                {
                    rowpadding = (double)panel.Resources[""];
                }
                if (panel.Resources.Contains(""))
                    headerpadding = (double)panel.Resources[""];
            }
            var doc = new FlowDocument();
            foreach (var part in dictionaries)
            {
                var fp = new Paragraph();
                fp.FontSize = fontsize;
                // The heading colour comes from AboutWindow's static theme and accent, not from
                // the window found above.
                fp.Foreground = ColorThemeUtilities.GetThemeColorBrush(AboutWindow.Theme, AboutWindow.Accent, ColorSchemeBrush.AccentColorBrush);
                fp.Margin = new Thickness(5, headerpadding, 5, headerpadding);
                var run = new Run();
                run.Text = part.Key;
                fp.Inlines.Add(run);
                doc.Blocks.Add(fp);

                var tb = new Table();
                doc.Blocks.Add(tb);
                // Star widths 2 and 3 split the table 2/5 and 3/5, so keys get 40% of the width
                // and values 60%.
                tb.Columns.Add(new TableColumn { Width = new GridLength(2, GridUnitType.Star) });
                tb.Columns.Add(new TableColumn { Width = new GridLength(3, GridUnitType.Star) });
                tb.RowGroups.Add(new TableRowGroup());
                // Each table has its own single row group, so i restarts at zero and always
                // indexes the row just added.
                var i = 0;

                foreach (var kvp in part.Value)
                {
                    tb.RowGroups[0].Rows.Add(new TableRow());
                    var row = tb.RowGroups[0].Rows[i++];

                    var keyParagraph = new Paragraph(new Run(kvp.Key));
                    keyParagraph.FontSize = cellfontsize;
                    // Cell paragraphs reuse the header padding as their vertical margin; the row
                    // padding applies only to top-level blocks below.
                    keyParagraph.Margin = new Thickness(5, headerpadding, 5, headerpadding);
                    var keyCell = new TableCell(keyParagraph);
                    keyCell.TextAlignment = TextAlignment.Right;
                    keyCell.Foreground = cellbrush;
                    row.Cells.Add(keyCell);

                    var valueParagraph = new Paragraph(new Run(kvp.Value));
                    valueParagraph.FontSize = cellfontsize;
                    valueParagraph.Margin = new Thickness(5, headerpadding, 5, headerpadding);
                    var valueCell = new TableCell(valueParagraph);
                    valueCell.Foreground = cellbrush;
                    row.Cells.Add(valueCell);
                }
            }
            // Only top-level blocks are padded, meaning headings and whole tables rather than
            // rows; with rowpadding 20, a heading and its table end up 40 apart.
            foreach (var block in doc.Blocks)
            {
                block.Padding = new Thickness(0, rowpadding, 0, rowpadding);
            }
            // The whole document is replaced on every change, so earlier content and edits are
            // discarded.
            rtb.Document = doc;
        }
    }
}
