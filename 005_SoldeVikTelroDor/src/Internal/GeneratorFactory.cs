/*
 * Chooses a generator by sort order kind. The enum's default value gives DefaultGenerator and any
 * other value gives AlternateGenerator, and both receive the optional seed.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GeneratorFactory
    {
        private SortOrderKind kind;

        public GeneratorFactory(SortOrderKind a)
        {
            kind = a;
        }

        public IGeometryExporter Create(int? a)
        {
            if (kind == default(SortOrderKind))
            {
                return new DefaultGenerator(a);
            }

            return new AlternateGenerator(a);
        }
    }
}
