/*
 * Groups a dataset's fields and subtype domain entries in two lists that are created once and
 * edited in place, and IsEmpty is true only when both lists are empty.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.DomainManager {
    public sealed class Dataset {
        string fName;
        public string Name {
            get => fName;
            set => fName = value;
        }
        public List<Field> Fields => fFields;
        public List<DomainInfo> Subtypes => fSubtypes;

        public bool IsEmpty => Fields.Count == 0 && Subtypes.Count == 0;

        readonly List<Field> fFields = [];
        readonly List<DomainInfo> fSubtypes = [];
    }
}
