using System.Collections.ObjectModel;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.UI.ViewModels;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The customize dialog's property node over a tool's setting: the edit stays in the node until Save hands it on.
    public class CustomizeTests
    {
        [Fact]
        public void Node_hands_its_edit_to_the_customizer_on_save_and_cancel_restores_the_saved_value()
        {
            var customizer = new PropertyCustomizer { PropertyName = "Count", PropertyType = typeof(int), DefaultValue = 1, DontSaveToRegistry = true, Properties = new ObservableCollection<PropertyCustomizer>() };
            customizer.Value = 2;
            var node = new PropertyNode(customizer, null);

            node.SetValue(5);
            Assert.Equal(2, customizer.Value);
            Assert.True(node.Save());
            Assert.Equal(5, customizer.Value);

            node.SetValue(7);
            node.Cancel();
            Assert.Equal(5, node.GetValue());
            Assert.False(node.Save());
        }
    }
}
