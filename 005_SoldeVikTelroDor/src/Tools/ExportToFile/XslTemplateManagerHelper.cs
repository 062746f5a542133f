/*
 * Builds the template choice list with the default template's name first, followed by the full
 * paths of all .xsl files found.
 */
using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.ExportToFile
{
    internal sealed class XslTemplateManagerHelper
    {
        public static List<string> GetTemplates()
        {
            List<string> list = new List<string> { XslTemplates.DefaultTemplate };
            list.AddRange(XslTemplates.GetTemplateFiles());
            return list;
        }
    }
}
