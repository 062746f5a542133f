/*
 * Whether a licence may be used (Ready) or is refused (Deny); Deny is zero, so an unset state refuses.
 */
namespace ObriNo.Licensing
{
    public enum LicenseState
    {
        Deny = 0,
        Ready = 1,
    }
}
