using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The template workbook the part's resources hold (Edit in Excel reads Excel's formulas and number formats from it); the resources are
    /// absent: no bytes.
    /// </summary>
    internal static class TemplateWorkbookResource
    {
        public static byte[] GetBytes() =>
            Properties.Resources.ResourceLookup.GetObject(nameof(TemplateWorkbookResource), null) as byte[] ?? Array.Empty<byte>();
    }
}
