/*
 * Chooses how activation is done; None, value zero, is the enum's default.
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using System;

    [Serializable]
    public enum ActivationWay
    {
        None = 0,
        ViaInternet = 1,
        ViaEmail = 2
    }
}
