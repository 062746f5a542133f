/*
 * An item kept in a NodeList by its bounds.
 */
namespace SoldeVik.TelroDor.Internal
{
    public interface IHasSettings
    {
        EnvelopeBounds Settings { get; }
    }
}
