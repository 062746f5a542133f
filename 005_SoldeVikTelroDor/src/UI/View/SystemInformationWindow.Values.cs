using System.Collections.Generic;
using System.Windows;

namespace SoldeVik.TelroDor.UI.View
{
    // The information the About window hands over (AboutHandler), rendered by InfoRichTextBoxHelper: a titled table for each group.
    public partial class SystemInformationWindow
    {
        public void SetValues(IDictionary<string, IDictionary<string, string>> values)
        {
            InfoRichTextBoxHelper.SetDocument(InfoControl, values);
        }

        public void InitWindow(Window owner)
        {
            Owner = owner;
        }
    }
}
