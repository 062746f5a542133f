using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class CopyPasteResultViewModel : BaseViewModel
    {
        private IReadOnlyList<ResultViewModel>? _lines;

        public string Title => Strings.XCopyPasteFeaturesWindowTitle;

        public string Label => Strings.XCopyPasteFeaturesWindowLabel;

        public IReadOnlyList<ResultViewModel> Lines
        {
            get => _lines ??=
                new ReadOnlyCollection<ResultViewModel>(CopyPasteResult.Lines);
            set => _lines = value;
        }

        public class ResultViewModel : BaseViewModel
        {
            public readonly string _text;
            public readonly Thickness _padding;
            public readonly TextDecorationCollection? _decorations;
            public readonly FontWeight? _fontWeight;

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
