using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using System.ComponentModel;
using System.Windows.Data;

using SoldeVik.Mvvm.Common;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public sealed class ToolNode : BaseViewModel
  {
    public ToolNode(ToolCustomizer customizer)
    {
      Customizer = customizer;

      List<PropertyNode> propertyNodes = GetPropertyNodes(customizer.Properties, Enumerable.Empty<string>()).ToList();
      Properties = CollectionViewSource.GetDefaultView(propertyNodes);
      AreAllPropertiesHidden = propertyNodes.All(propertyNode => propertyNode.Customizer.IsEffectivelyHidden);
    }

    #region Property methods

    public static class PropertyNames
    {
      public static readonly string Customizer;
      static PropertyNames()
      {
        ParameterExpression thisArg = Expression.Parameter(typeof(ToolNode), "");
        Customizer = ((Expression<Func<ToolNode, ToolCustomizer>>)Expression.Lambda(Expression.Convert(Expression.Property(thisArg, typeof(ToolNode).GetMethod("get_Customizer")), typeof(ToolCustomizer)), thisArg)).GetPropertyName();
      }
    }

    #endregion // Property methods
    #region Properties

    bool _areAllPropertiesHidden;
    public bool AreAllPropertiesHidden
    {
      get { return _areAllPropertiesHidden; }
      private set { _areAllPropertiesHidden = value; }
    }

    public ToolCustomizer Customizer { get; }

    public string DisplayName
    {
      get
      {
        ToolCustomizer customizer = Customizer;
        return customizer is null ? string.Empty : customizer.DisplayName;
      }
    }

    // ICollectionView Properties to allow filtering
    ICollectionView _properties;
    public ICollectionView Properties
    {
      get { return _properties; }
      private set { _properties = value; }
    }

    IEnumerable<PropertyNode> EnumerateProperties
    {
      get
      {
        // Handle possible null ItemsSource on Properties
        return Properties?.Cast<PropertyNode>().Where(n => !(n is null)) ?? Enumerable.Empty<PropertyNode>();
      }
    }

    public bool ShowGroupDescriptions => Customizer.IsShowingGroupDescriptions;

    #endregion // Properties
    #region Methods

    IEnumerable<PropertyNode> GetPropertyNodes(IEnumerable<PropertyCustomizer> propertyCustomizers, IEnumerable<string> parentDisplayNames)
    {
      List<PropertyNode> propertyNodes = new();

      foreach (PropertyCustomizer propertyCustomizer in propertyCustomizers.Where(c => !c.IsEffectivelyHidden))
      {
        if (propertyCustomizer.Children.Any())
          propertyNodes.AddRange(GetPropertyNodes(propertyCustomizer.Children, parentDisplayNames.Concat(new[] { propertyCustomizer.PropertyName })));
        else
        {
          PropertyNode node = new PropertyNode(propertyCustomizer, this);
          node.ParentDisplayNames = parentDisplayNames;
          propertyNodes.Add(node);
        }
      }
      return propertyNodes;
    }

    public void Save()
    {
      bool saved = EnumerateProperties.Aggregate(false, (current, node) => current | node.Save());

      if (!saved)
        return;

      // Save toolbox
      CoreRT.RuntimeToolbox toolbox = Customizer.Rsx as CoreRT.RuntimeToolbox;
      if (toolbox != null)
        toolbox.BeginUpdate();

      Customizer.Rsx.Save();

      if (toolbox != null)
        toolbox.EndUpdate();
    }

    public bool Match(string needle)
    {
      string displayName = DisplayName;
      return !string.IsNullOrEmpty(displayName) && displayName.IndexOf(needle, StringComparison.InvariantCultureIgnoreCase) >= 0;
    }

    public void ResetToDefault()
    {
      foreach (PropertyNode propertyNode in EnumerateProperties)
        propertyNode.ResetToDefault();
    }

    public void Cancel()
    {
      foreach (PropertyNode propertyNode in EnumerateProperties)
        propertyNode.Cancel();
    }

    #endregion // Methods
  }
}
