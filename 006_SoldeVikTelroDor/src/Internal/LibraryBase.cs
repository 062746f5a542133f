namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The base of the loaders of the native licensing engine.
    /// </summary>
    internal abstract class LibraryBase
    {
    }
}
