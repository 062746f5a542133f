namespace SoldeVik.TelroDor.Internal
{
    // An item sent to the engine with its id and the value it carries (a measure or a weight).
    internal sealed class TaggedItem<T>
    {
        public TaggedItem(T value, long id, double tag)
        {
            Value = value;
            Id = id;
            Tag = tag;
        }

        public T Value { get; }

        public long Id { get; }

        public double Tag { get; }
    }
}
