namespace Licensing
{
    /// <summary>
    /// A width and height pair. Being a struct, it is copied by value on assignment.
    /// </summary>
    internal struct Dimensions
    {
        public int Width;

        public int Height;
    }
}
