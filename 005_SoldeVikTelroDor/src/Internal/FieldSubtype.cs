/*
 * Immutable pairing of an integer code with a name, both fixed by the constructor and exposed only
 * through read-only properties.
 */
namespace SoldeVik.TelroDor.Internal
{
    public sealed class FieldSubtype
    {
        private readonly int _code;
        private readonly string _name;

        public FieldSubtype(int code, string name)
        {
            _code = code;
            _name = name;
        }

        public int Code => _code;

        public string Name => _name;
    }
}
