namespace SoldeVik.TelroDor.Internal
{
    public class ItemHolder
    {
        public string Name { get; set; }

        public ColumnSpec Content { get; set; }
    }
}
