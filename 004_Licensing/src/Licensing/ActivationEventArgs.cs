/*
 * Event data of LicenseCheckHandler, the activation-result handler.
 */
using System;

namespace Licensing
{
    internal sealed class ActivationEventArgs : EventArgs
    {
    }
}
