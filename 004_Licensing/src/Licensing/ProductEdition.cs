namespace Licensing
{
    /// <summary>
    /// Editions range from Free at zero to Enterprise at three, in ascending numeric order.
    /// </summary>
    public enum ProductEdition
    {
        Free = 0,

        Personal = 1,

        Business = 2,

        Enterprise = 3
    }
}
