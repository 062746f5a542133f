namespace SoldeVik.TelroDor.Internal
{
    // What an imported KML field holds: the system fields, a custom text or label, a named extended-data value, and the feature values a geometry carries.
    internal enum FieldCode
    {
        Id,
        TargetId,
        PrimaryText,
        SecondaryText,
        Label,
        Description,
        Count,
        Index,
        Category,
        SortOrder,
        AltitudeMode,
        Flag,
        Note,
        Title,
        CustomText,
        CustomLabel,
        Named
    }
}
