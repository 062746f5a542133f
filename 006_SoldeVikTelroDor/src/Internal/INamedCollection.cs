using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal interface INamedCollection
    {
        IReadOnlyList<KmlFeature> Entries { get; }

        void Add(KmlFeature feature);

        void Save(string path);
    }
}
