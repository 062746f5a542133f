using System.Collections.Generic;
using SoldeVik.Core.Data;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder071
{
    public static List<IFieldDefinition> eiag(SyncOptions options) => options.ExtraFields;
}
