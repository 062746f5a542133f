using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Copy / paste layer properties (name, selectable, editable, transparency, definition queries): Copy reads each property's values from the selected layer (Serialize), Paste takes them back
    // (CopyFrom) and, as the paste operation does on each target, keeps the target's own values (Prepare) and writes the copied ones
    // (Paste); undo puts the kept values back (Restore).
    public class CopyPastePropertiesTests
    {
        [Fact]
        public void Pasted_properties_take_the_copied_layer_values_and_undo_restores_the_target()
        {
            var source = new FeatureLayer { Name = "roads" };
            source.SetSelectable(false);
            source.SetEditable(false);
            source.SetTransparency(40);
            source.SetDefinitionQueries(new[] { new DefinitionQuery("big", "POP > 1000") });
            source.SetActiveDefinitionQuery("big");
            var target = new FeatureLayer { Name = "rivers" };
            target.SetEditable(true);
            MapPropertyBase[] known = { new NamedSetting(), new SelectableLayerOption(), new EditableLayerFilter(), new TransparencyLayerOption(), new DefinitionQueryFilter() };

            List<IReadOnlyDictionary<string, object>> copied = known.Select(p => p.Serialize(source)).ToList();
            var pasted = known.Select((p, i) => (MapPropertyBase)p.Clone()).ToList();
            for (int i = 0; i < pasted.Count; i++)
            {
                pasted[i].CopyFrom(copied[i]);
                Assert.True(pasted[i].IsApplicable(target));
                pasted[i].Prepare(target);
                Assert.True(pasted[i].Paste(target));
            }

            Assert.Equal(("roads", false, false, 40d, "POP > 1000"), (target.Name, target.IsSelectable, target.IsEditable, target.Transparency, target.ActiveDefinitionQuery?.WhereClause));
            pasted.ForEach(p => p.Restore(target));
            Assert.Equal(("rivers", true, true, 0d, null), (target.Name, target.IsSelectable, target.IsEditable, target.Transparency, target.ActiveDefinitionQuery?.WhereClause));
        }
    }
}
