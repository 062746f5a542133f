/*
 * Immutable struct of three strings; the constructor requires the header while row and footer
 * default to null, and they are exposed as Title, Subtitle and Footer respectively.
 */
namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A default instance of this struct has all three strings null.
    /// </summary>
    public struct IFieldSource2
    {
        private readonly string _header;
        private readonly string _row;
        private readonly string _footer;

        public IFieldSource2(string header, string row = null, string footer = null)
        {
            _header = header;
            _row = row;
            _footer = footer;
        }

        public readonly string Title => _header;
        public readonly string Subtitle => _row;
        public readonly string Footer => _footer;
    }
}
