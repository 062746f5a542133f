namespace SoldeVik.TelroDor.Internal
{
    // Two values held together (a class break's upper bound and its symbol).
    internal sealed class Pair<T1, T2>
    {
        public Pair(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        public T1 First { get; }

        public T2 Second { get; }
    }
}
