namespace SoldeVik.TelroDor.Internal;

internal static class StaticHolder2842
{
    public static void SetFieldName(FieldParameter parameter, string fieldName) => parameter.Value = fieldName;
}
