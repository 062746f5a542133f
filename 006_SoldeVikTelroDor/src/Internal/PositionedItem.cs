/*
 * Pairs an immutable geometry with a long position. FeatureBlockSource writes the offset ahead of
 * each point and, when reading, fills it with the record id. Deconstruct allows tuple-style
 * unpacking into item and offset.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal class PositionedItem<T> where T : NativeGeometry
    {
        private readonly T m_item;
        private readonly long m_offset;

        public PositionedItem(T item, long offset)
        {
            m_item = item;
            m_offset = offset;
        }

        public T Item
        {
            get { return m_item; }
        }

        public long Offset
        {
            get { return m_offset; }
        }

        public void Deconstruct(out T item, out long offset)
        {
            item = Item;
            offset = Offset;
        }
    } // PositionedItem
} // SoldeVik.TelroDor.Internal
