/*
 * Hands out names so that none is returned twice: a name seen before gets the smallest free
 * numeric suffix, starting at 1. Every returned name, with or without a suffix, is recorded in
 * usedNames.
 */
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class UniqueNameGenerator : ITranslator
    {
        public string Translate(string name)
        {
            // Passing "road" three times returns "road", "road1", "road2". If "road1" had been
            // passed earlier on its own, the second "road" becomes "road2".
            if (this.usedNames.Contains(name))
            {
                int counter = 1;
                string text = name + counter.ToString();
                while (this.usedNames.Contains(text))
                {
                    counter++;
                    text = name + counter.ToString();
                }
                name = text;
            }
            this.usedNames.Add(name);
            return name;
        }
        private readonly HashSet<string> usedNames = new HashSet<string>();
    }
}
