/*
 * Holds the symbol references made for one style group and gives each a key built from a fixed
 * prefix and a number. Creating a reference does not store it, so the numbering only moves forward
 * after AddSymbolReference. FindSymbolKey looks for a stored reference that matches a symbol and
 * returns its key, or null.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class SymbolReferenceRegistry
    {
        private readonly string prefix;

        /// <summary>
        /// Added to the number taken from the list, so separate registries, or later runs, can
        /// continue a shared numbering.
        /// </summary>
        private readonly int offset;

        private readonly List<SymbolReference> references = btq.qig();

        internal SymbolReferenceRegistry(string prefix, int offset)
        {
            this.prefix = prefix;
            this.offset = offset;
        }

        internal SymbolReference CreateSymbolReference(CIMSymbol symbol)
        {
            FileWriter.oep(symbol, "MARKER_SYM");
            // Nothing is added here, so two calls without an AddSymbolReference between them get
            // the same key.
            var text = brz.qey(prefix, btr.qii(references) + offset);
            return bso.qgc(symbol, text);
        }

        /// <summary>
        /// Duplicates are not checked; the caller decides when a reference is stored.
        /// </summary>
        internal void AddSymbolReference(SymbolReference reference)
        {
            FileWriter.oep(reference, "MS");
            bts.qik(references, reference);
        }

        internal string FindSymbolKey(CIMSymbol symbol)
        {
            if (symbol is null)
            {
                return null;
            }
            // Returns the key of the first stored reference that matches the symbol.
            var reference = btu.qio(references, candidate => bty.qiw(candidate, symbol));
            if (reference is null)
            {
                return null;
            }
            return bsg.qfm(reference);
        }

        internal class SymbolReference : IEquatable<CIMSymbol>
        {
            private readonly CIMSymbol symbol;

            private readonly string key;

            internal SymbolReference(CIMSymbol symbol, string key)
            {
                FileWriter.oep(symbol, "SYM");
                btv.qiq(key, "VALUE_KEY");
                this.symbol = symbol;
                this.key = key;
            }

            internal CIMSymbol Symbol => symbol;
            internal string Key => key;

            public bool Equals(CIMSymbol other)
            {
                // Object identity is tested first, so the same instance matches without the slower
                // comparison.
                var current = bta.qha(this);
                CIMSymbol candidate = other;
                if (current == candidate)
                {
                    return true;
                }
                var own = bta.qha(this);
                CIMSymbol given = other;
                // If exactly one side is null, the symbols do not match.
                if (own is null != (given is null))
                {
                    return false;
                }
                // Any exception from the comparison counts as no match, so FindSymbolKey just
                // moves on to the next candidate.
                try
                {
                    return btx.qiu(given, own);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
