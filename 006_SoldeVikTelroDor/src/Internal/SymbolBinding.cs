/*
 * Pairs a CIM symbol with a name and a StyleDefinition in one holder. The constructor stores all
 * three as given, without checks, and the read-only properties hand them back unchanged.
 */
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SymbolBinding
    {
        private readonly CIMSymbol symbol;
        private readonly string symbolName;
        /// <summary>
        /// These fields are readonly and set only in the constructor, so a binding never changes
        /// after it is created.
        /// </summary>
        private readonly StyleDefinition context;

        internal SymbolBinding(CIMSymbol symbol, string symbolName, StyleDefinition context)
        {
            this.symbol = symbol;
            this.symbolName = symbolName;
            this.context = context;
        }

        /// <summary>
        /// Gets the <see cref="CIMSymbol"/>.
        /// </summary>
        internal CIMSymbol Symbol => symbol;

        internal string SymbolName => symbolName;

        internal StyleDefinition Context => context;
    }
}
