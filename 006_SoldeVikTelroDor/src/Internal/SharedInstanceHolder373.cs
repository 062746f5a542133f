using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder373
    {
        public static bool Invoke(FieldDescriptor field) => field.IsEditable;
    }
}
