/*
 * Wraps a ToolCustomizer as a view model whose Properties view holds one PropertyNode for each
 * visible leaf property customizer. The constructor flattens the customizer tree. Hidden
 * customizers are skipped along with their subtrees, and customizers that have children are
 * replaced by their descendants. Each leaf node records the PropertyName values of its ancestors.
 * Save, Cancel and ResetToDefault are forwarded to the nodes in the view; Save then applies the
 * customizer's properties to its component only if at least one node reports that it saved. Match
 * tests the display name for a case-insensitive substring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using System.ComponentModel;
using System.Windows.Data;

using SoldeVik.Mvvm.Common;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public sealed class ToolNode : BaseViewModel
  {
    public ToolNode(ToolCustomizer customizer)
    {
      Customizer = customizer;

      List<PropertyNode> propertyNodes = GetPropertyNodes(customizer.Properties, Enumerable.Empty<string>()).ToList();
      Properties = CollectionViewSource.GetDefaultView(propertyNodes);
      // All returns true for an empty list, so a tool whose every property was filtered out
      // reports AreAllPropertiesHidden as true.
      AreAllPropertiesHidden = propertyNodes.All(propertyNode => propertyNode.Customizer.IsHidden);
    }

    #region Property methods

    public static class PropertyNames
    {
      public static readonly string Customizer;
      static PropertyNames()
      {
        ParameterExpression thisArg = Expression.Parameter(typeof(ToolNode), "");
        // Builds the expression t => t.Customizer from the getter's MethodInfo and gives it to
        // ReflectionNameHelper, so the static constructor computes the stored name once.
        Customizer = ReflectionNameHelper.GetMemberNameWithArg((Expression<Func<ToolNode, ToolCustomizer>>)Expression.Lambda(Expression.Property(thisArg, typeof(ToolNode).GetMethod("get_Customizer")), thisArg));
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
        // With no customizer this returns an empty string, which Match treats as never matching.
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

    /// <summary>
    /// Enumerating the collection view yields only the items that pass its current filter, so a
    /// filter on Properties limits which nodes Save, Cancel and ResetToDefault reach.
    /// </summary>
    IEnumerable<PropertyNode> EnumerateProperties
    {
      get
      {
        // Handle possible null ItemsSource on Properties
        return Properties?.Cast<PropertyNode>().Where(n => !(n is null)) ?? Enumerable.Empty<PropertyNode>();
      }
    }

    public bool ShowGroupDescriptions => Customizer.ShowGroupDescriptions;

    #endregion // Properties
    #region Methods

    /// <summary>
    /// Recurses through the customizer tree, extending parentDisplayNames by one PropertyName per
    /// level; for a leaf C under B under A, C's node gets the sequence A, B. Concat is lazy, so
    /// each leaf holds its own chained sequence rather than a list.
    /// </summary>
    IEnumerable<PropertyNode> GetPropertyNodes(IEnumerable<PropertyCustomizer> propertyCustomizers, IEnumerable<string> parentDisplayNames)
    {
      List<PropertyNode> propertyNodes = new();

      foreach (PropertyCustomizer propertyCustomizer in propertyCustomizers.Where(c => !c.IsHidden))
      {
        // A customizer that has children gets no node of its own; only its visible descendants are
        // added.
        if (propertyCustomizer.Properties.Any())
          propertyNodes.AddRange(GetPropertyNodes(propertyCustomizer.Properties, parentDisplayNames.Concat(new[] { propertyCustomizer.PropertyName })));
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
      // The non-short-circuit | calls Save on every node even after one returns true; saved ends
      // up true if any node saved.
      bool saved = EnumerateProperties.Aggregate(false, (current, node) => current | node.Save());

      if (!saved)
        return;

      // Hand the saved values on to the tool's component
      IDisplayable toolbox = Customizer.Component;
      // Apply runs for each entry in Customizer.Properties, including hidden ones and those with
      // children, not only for the nodes that saved.
      if (toolbox != null)
        foreach (PropertyCustomizer property in Customizer.Properties)
          property.Apply(toolbox);
    }

    public bool Match(string needle)
    {
      string displayName = DisplayName;
      // An empty needle matches any non-empty display name, because IndexOf returns 0 for an empty
      // search string.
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
