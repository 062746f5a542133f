using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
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

        private sealed class PageSettings : ResourceNamedConfig
        {
            public string Title { get; set; } = "Page";

            public List<PageSettings> Pages { get; set; } = new();
        }

        // A settings object with a list of sub-settings still describes its other properties.
        [Fact]
        public void Settings_holding_a_list_describe_their_other_properties()
        {
            List<System.ComponentModel.PropertyDescriptor> properties = PropertyDescriptorFactory.GetFilteredProperties(new PageSettings());

            Assert.Equal(new[] { "Title" }, properties.Select(p => p.Name));
        }
    }
}
