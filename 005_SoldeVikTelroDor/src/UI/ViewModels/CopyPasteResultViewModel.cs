/*
 * Supplies the title, label and lines of the window that reports the result of copying and pasting
 * features. Each line is a ResultViewModel holding text, an applicability flag, padding and
 * optional font styling. Lines starts as an empty read-only list, and AddItems replaces it with
 * the given list as a whole.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class CopyPasteResultViewModel : BaseViewModel
    {
        private IReadOnlyList<ResultViewModel>? _lines;

        public string Title => TelroDor.Properties.Resources.XCopyPasteFeaturesWindowTitle;

        public string Label => TelroDor.Properties.Resources.XCopyPasteFeaturesWindowLabel;

        /// <summary>The decorations of a group's header line.</summary>
        public static TextDecorationCollection HeaderBrush => TextDecorations.Underline;

        public IReadOnlyList<ResultViewModel> Lines
        {
            // Created on first read, so a binding gets an empty list rather than null before any
            // items are added.
            get => _lines ??=
                new ReadOnlyCollection<ResultViewModel>(new List<ResultViewModel>());
            set => _lines = value;
        }

        /// <summary>Shows the lines of the list, as they are filled.</summary>
        public void AddItems(List<ResultViewModel> items) => Lines = items;

        /// <summary>
        /// Every value is set in the constructor and read-only afterwards, so a line never changes
        /// once it is created.
        /// </summary>
        public class ResultViewModel : BaseViewModel
        {
            public readonly string _text;
            public readonly Thickness _padding;
            public readonly TextDecorationCollection? _decorations;
            public readonly FontWeight? _fontWeight;

            /// <summary>
            /// Decorations and font weight default to null; a null weight is read as Normal.
            /// </summary>
            public ResultViewModel(string text, bool isApplicable, Thickness padding,
                                   TextDecorationCollection? decorations = null,
                                   FontWeight? fontWeight = null)
            {
                _text = text;
                IsApplicable = isApplicable;
                _padding = padding;
                _decorations = decorations;
                _fontWeight = fontWeight;
            }

            public string Text => _text;

            public bool IsApplicable { get; }

            public Thickness Padding => _padding;

            public TextDecorationCollection? Decorations => _decorations;

            public FontWeight FontWeight => _fontWeight ?? FontWeights.Normal;
        }
    }
}
