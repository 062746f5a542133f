/*
 * Holds one shared session, created from SessionFactory.ecs() when the type initializes.
 */
namespace SoldeVik.TelroDor.Internal;

internal static class LicenseContext
{
    public static bd Session = pn.eeu(SessionFactory.ecs());
}
