using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class TableDefinitionPrimer
    {
        // Reads the table's definition once, as the wrapper is made.
        public static void Prime<T>(Func<T> readDefinition) => readDefinition();
    }
}
