/*
 * Three proxy choices for online access; DefaultSettings, value zero, is the default.
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using System;

    [Serializable]
    public enum ProxySettingUsage
    {
        DefaultSettings = 0,
        WithoutProxy = 1,
        WithProxy = 2
    }
}
