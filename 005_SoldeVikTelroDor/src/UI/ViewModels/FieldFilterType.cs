/*
 * Bit flags for filtering fields. All combines every flag except Selected and equals 61.
 */
using System;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    [Flags]
    public enum FieldFilterType
    {
        None = 0,
        Visible = 1,
        Selected = 2,
        Numeric = 4,
        Date = 8,
        Text = 16,
        Other = 32,
        All = Visible | Numeric | Date | Text | Other
    }
}
