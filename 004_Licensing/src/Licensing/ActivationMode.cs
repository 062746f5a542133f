/*
 * Selects online or offline activation. No member is zero, so a default value matches neither.
 */
namespace Licensing
{
    internal enum ActivationMode
    {
        Online = 1,

        Offline = 2
    }
}
