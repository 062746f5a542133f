using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ObjectTypeReader
{
    public static Type Read(object value) => value.GetType();
}
