/*
 * Picks a DataTemplate for a list item by looking up its runtime type in Map to get a resource
 * key, then resolving that key from the container's resources. A missing entry, a missing resource
 * or any exception while casting or resolving falls back to the base selector.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.ArcGISOnline
{
    public class TypeToStringDictionary : Dictionary<Type, string> { }
    public sealed class ItemTypeTemplateSelector : DataTemplateSelector
    {
        #region Properties
        public TypeToStringDictionary Map { get; set; } // { 'Namespace.TypeName' : 'ResourceKey'}
        public string Test { get; set; }
        #endregion

        #region ctor
        public ItemTypeTemplateSelector() : base()
        {
            Map = new TypeToStringDictionary();
        }
        #endregion

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item == null) return base.SelectTemplate(item, container);

            try
            {
                FrameworkElement element = (FrameworkElement)container;

                // GetType is matched exactly, so a subclass of a mapped type needs its own entry.
                if (Map.TryGetValue(item.GetType(), out string viewKey))
                {
                    DataTemplate dt = (DataTemplate)element.TryFindResource(viewKey);
                    if (dt != null)
                    {
                        return dt;
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached when the container is not a FrameworkElement or the resource found is
                // not a DataTemplate.
                SingletonHolder0384.LogError(ex, $"Unknown type {item.GetType()}");
            }

            return base.SelectTemplate(item, container);
        }
    }
}
