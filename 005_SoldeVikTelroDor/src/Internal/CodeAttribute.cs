using System;

namespace SoldeVik.TelroDor.Internal;

[AttributeUsage(AttributeTargets.All)]
internal sealed class CodeAttribute : Attribute
{
    public CodeAttribute(int code)
    {
    }
}
