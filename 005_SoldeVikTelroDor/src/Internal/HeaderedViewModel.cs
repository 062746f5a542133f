/*
 * Base view model exposing a header string fixed at construction; HeaderedItem is a concrete
 * subclass that adds nothing else.
 */
using System.Runtime.CompilerServices;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class HeaderedViewModel : ObservableObject, IHeaderProvider
    {
        private string _header;

        protected HeaderedViewModel(string header)
        {
            this.Header = header;
        }

        public string Header
        {
            get => _header;
            // The setter writes the field directly and raises no PropertyChanged.
            private set => _header = value;
        }
    }

    internal sealed class HeaderedItem : HeaderedViewModel
    {
        public HeaderedItem(string header) : base(header)
        {
        }
    }
}
