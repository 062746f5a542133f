/*
 * Holds an element name paired with a column specification.
 */
namespace SoldeVik.TelroDor.Internal
{
    public class ItemHolder
    {
        public string ElementName { get; set; }

        public ColumnSpec Column { get; set; }
    }
}
