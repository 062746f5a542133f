using System;

namespace SoldeVik.TelroDor.Internal
{
#pragma warning disable 1591

    internal sealed class StatusCodeAttribute : Attribute
    {
        public int Code { get; }

        public StatusCodeAttribute(int code)
        {
            Code = code;
        }
    }

#pragma warning restore 1591
}
