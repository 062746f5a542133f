/*
 * Provides a table-of-contents view that organizes a map's layers by their definition queries. For
 * a feature layer, QueryCharms shows the active query's name as the charm text and its where
 * clause as the charm tooltip. MatchesFilter also lets a layer match the search when its formatted
 * query text contains the filter. A feature layer with at least one definition query gets an
 * expander, and loading its children adds one node per query from the same GetDefinitionQueries
 * list. Activate and Deactivate subscribe and unsubscribe this view's events.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ArcGIS.Desktop.Internal.Mapping.TOC;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Utilities;
namespace SoldeVik.TelroDor.ArcGISPro
{
  public class DefinitionQueriesTocView : TOCView
  {
    private readonly string _tocViewCharmsCategory;
    private readonly string _filteredLayersButton = StringResourceDecoder.Decrypt("", 59498);
    private readonly string _unfilteredLayersButton = "Filtered Layers Only";

    public DefinitionQueriesTocView(Map map)
      : base(map)
    {
    }

    public override void QueryCharms(
      MapMember mapMember,
      ref string tooltip,
      ref ImageSource charm,
      ref string charmString,
      ref string charmTooltip,
      ref string charmHelpTopic)
    {
      // The base call fills in default values first; every member then gets the replacement charm
      // image, and only feature layers go on to have their text and tooltips overwritten.
      base.QueryCharms(mapMember, ref tooltip, ref charm, ref charmString, ref charmTooltip, ref charmHelpTopic);
      charm = new BitmapImage(new Uri(StringResourceDecoder.Decrypt("", 62091)));
      // Members that are not feature layers keep the base text and tooltips.
      if (!(mapMember is FeatureLayer featureLayer))
        return;
      // GetDefinitionQuery can yield null when no query is active, so the charm text and tooltip
      // fall back to empty strings instead of null.
      charmString = featureLayer.GetDefinitionQuery()?.Name ?? string.Empty;
      charmTooltip = featureLayer.GetDefinitionQuery()?.WhereClause ?? string.Empty;
      tooltip = StringResourceDecoder.Decrypt("", 58673);
    }

    public override string Name => "Definition Queries";

    public override bool MatchesFilter(Layer layer, string filter, bool matchesSearchText)
    {
      // The search text must already match; then a feature layer passes if its lowercased
      // formatted query contains the filter, and any layer can still pass through the base filter.
      return layer != null
           && matchesSearchText
           && ((layer is FeatureLayer featureLayer && featureLayer.FormatDefinitionQuery(false).ToLower().Contains(filter))
               || base.MatchesFilter(layer, filter, matchesSearchText));
    }

    public override MapMemberEventHint MapMemberFlag => MapMemberEventHint.DefinitionQuery;

    protected override string FlagPropertyName => string.Empty;

    public override string MapMemberFlagTooltip => _tocViewCharmsCategory;

    public override string FilterOnButton => _filteredLayersButton;

    public override string FilterOffButton => _unfilteredLayersButton;

    public override Task LoadMapMemberChildren(TOCMapMemberViewModel memberNode)
    {
      TOCLayerViewModel tocMapMemberViewModel = memberNode as TOCLayerViewModel;
      // Non-layer nodes, non-feature layers and layers without queries add no children; the work
      // is synchronous, so an already completed task is returned.
      if (tocMapMemberViewModel == null)
        return Task.FromResult(0);
      FeatureLayer mapMember = tocMapMemberViewModel.MapMember as FeatureLayer;
      if (mapMember == null)
        return Task.FromResult(0);
      IReadOnlyList<DefinitionQuery> definitionQueries = mapMember.GetDefinitionQueries();
      if (definitionQueries == null || definitionQueries.Count == 0)
        return Task.FromResult(0);
      // Each child node is parented to the layer node and shares its map and host pane.
      foreach (DefinitionQuery definitionQuery in definitionQueries)
        tocMapMemberViewModel.Children.Add(new MapMemberTOCNode(definitionQuery, tocMapMemberViewModel.Map, tocMapMemberViewModel.HostPane, tocMapMemberViewModel));
      return Task.FromResult(0);
    }

    protected override string QueryNameForFlagChangeOperation(
      MapMember[] mapMembers,
      bool newValue)
    {
      return string.Empty;
    }

    public override bool MapMemberFlagIsVisible(MapMember mapMember) => true;

    public override bool ShowStandaloneTablesCategory => false;

    public override void RefreshExpander(TOCMapMemberViewModel memberNode)
    {
      TOCLayerViewModel layerViewModel = memberNode as TOCLayerViewModel;
      if (layerViewModel == null)
      {
        // Collapsed removes the expander from layout, while the Hidden value used below keeps its
        // space reserved.
        memberNode.Expandable = Visibility.Collapsed;
        return;
      }
      FeatureLayer mapMember = layerViewModel.MapMember as FeatureLayer;
      if (mapMember == null)
      {
        memberNode.Expandable = Visibility.Hidden;
        return;
      }
      // Only layers with at least one definition query can be expanded.
      memberNode.Expandable = mapMember.GetDefinitionQueries().Count > 0 ? Visibility.Visible : Visibility.Hidden;
    }

    protected override void RaiseCharmsStaleEvent() => RaiseCharmsChanged(this);

    public override void Deactivate() => UnsubscribeEvents(this);

    public override void Activate() => SubscribeEvents(this);
  }
}
