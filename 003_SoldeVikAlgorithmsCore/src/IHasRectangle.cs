/*
 * Contract for any type that exposes a read-only XtRectangle property.
 */
namespace SoldeVik.Algorithms.Core
{
    public interface IHasRectangle
    {
        XtRectangle Rectangle { get; }
    }
}
