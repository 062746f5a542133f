using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ChannelErrorFactory
    {
        public static Exception Create(int code) => Errors.FromCode(code);
    }
}
