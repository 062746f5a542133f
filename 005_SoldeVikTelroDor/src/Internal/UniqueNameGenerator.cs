/*
 * Hands out names that are unique within one generator instance by remembering every name it
 * returns.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class UniqueNameGenerator : IPathResolver
    {
        /// <summary>
        /// The set only grows, so a name stays reserved for the generator's lifetime.
        /// </summary>
        private readonly HashSet<string> _names = SingletonHolder2775.cobd();

        public string ResolvePath(string name)
        {
            // A free name is returned unchanged. A taken name is combined with index values
            // starting at 1 until cnrl produces a candidate not yet in the set.
            if (SingletonHolder2825.cobn(_names, name))
            {
                int index = 1;

                string candidate;

                while (SingletonHolder2825.cobn(_names, candidate = SingletonHolder1515.cnrl(name, StaticInstanceHolder304.cqta(ref index))))
                {
                    index++;
                }

                name = candidate;
            }

            // Recording the result here makes the next identical request get a different name.
            SingletonHolder2785.cobf(_names, name);

            return name;
        }
    }
}
