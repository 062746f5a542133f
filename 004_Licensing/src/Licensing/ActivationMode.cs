/*
 * Selects online or offline activation of a key, or a trial or demo licence asked of the licence
 * server without one. No member is zero, so a default value matches none.
 */
namespace Licensing
{
    internal enum ActivationMode
    {
        Online = 1,

        Offline = 2,

        Trial = 3,

        Demo = 4
    }
}
