/*
 * Exposes an availability flag and a method that checks availability and returns a bool.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
    public interface IAvailabilityChecker
    {
        bool IsAvailable { get; }

        bool CheckAvailability();
    }
}
