using System.Collections.Generic;
using SoldeVik.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder065
{
    public static List<IFieldDefinition> ehzu(SyncOptions options) => options.InputFields;
}
