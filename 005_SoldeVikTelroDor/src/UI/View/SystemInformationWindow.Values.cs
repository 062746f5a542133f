using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;

namespace SoldeVik.TelroDor.UI.View
{
    // The information the About window hands over (AboutHandler): a titled section of "name: value" lines for each group.
    public partial class SystemInformationWindow
    {
        public void SetValues(IDictionary<string, IDictionary<string, string>> values)
        {
            var document = new FlowDocument();
            foreach (var section in values)
            {
                document.Blocks.Add(new Paragraph(new Bold(new Run(section.Key))));
                var lines = new Paragraph();
                foreach (var value in section.Value)
                {
                    lines.Inlines.Add(new Run($"{value.Key}: {value.Value}"));
                    lines.Inlines.Add(new LineBreak());
                }
                document.Blocks.Add(lines);
            }
            InfoControl.Document = document;
        }

        public void InitWindow(Window owner)
        {
            Owner = owner;
        }
    }
}
