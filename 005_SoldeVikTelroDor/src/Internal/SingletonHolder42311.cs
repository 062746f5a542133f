using System;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder42311
{
    public static EnumValueParameter<BufferType> CreateEnumParameter(string toolName, string name, ParameterType type, ParameterDirection direction, Predicate<BufferType> filter) => new EnumValueParameter<BufferType>(toolName, name, type, direction, filter);
}
