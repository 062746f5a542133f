/*
 * Builds the sorted, filterable list of tool customizers shown when customizing tools, and handles
 * saving, cancelling, resetting and help for that list. The constructor loads every customizer and
 * wraps each non-hidden one in a ToolNode. It then builds a collection view over those nodes, with
 * category grouping only when there is more than one node. The filter string narrows that view.
 * Save and Cancel still go to every node in the source list, including nodes the filter hides.
 * Help and reset work on the current item of the view or the node passed to the command.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.ArcGISPro.Galleries.Items;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.Common.Options;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Service.Customize
{
    public sealed class CustomizeViewModel : BaseViewModel, IOptionsProvider, IHelp
    {
        private const int DefaultHelpId = 16687;

        private string _filter;
        private ICommand _resetToolValuesToDefault;

        public CustomizeViewModel(IEnumerable<ToolCustomizer> toolsCustomizers, ToolCustomizer selectedCustomizer = null)
        {
            List<ToolNode> toolNodes = new List<ToolNode>();
            foreach (ToolCustomizer customizer in toolsCustomizers)
            {
                customizer.Load();
                if (!customizer.IsHidden)
                {
                    toolNodes.Add(new ToolNode(customizer));
                }
            }

            // The node to preselect is looked up before the view exists; if the given customizer
            // was hidden or not in the list, this stays null and nothing is selected.
            ToolNode selectedToolNode = toolNodes.FirstOrDefault(toolNode => toolNode.Customizer == selectedCustomizer);

            Tools = new CollectionViewSource { Source = toolNodes }.View;
            // The view has no filter yet at this point, so this counts every non-hidden node: with
            // one node the list is shown flat, with two or more it is grouped and sorted by
            // category first.
            if (IsFilterTextBoxVisible)
            {
                Tools.GroupDescriptions.Add(new PropertyGroupDescription(nameof(ToolNode.Customizer) + "." + nameof(ToolCustomizer.Category)));
                Tools.SortDescriptions.Add(new SortDescription(nameof(ToolNode.Customizer) + "." + nameof(ToolCustomizer.Category), ListSortDirection.Ascending));
            }
            // The display-name sort is added last, so it orders tools within each category when
            // grouping is on.
            Tools.SortDescriptions.Add(new SortDescription(nameof(ToolNode.DisplayName), ListSortDirection.Ascending));

            _ = Tools.Filter = FilterTool;

            if (selectedToolNode != null && selectedToolNode != Tools.CurrentItem as ToolNode)
            {
                _ = Tools.MoveCurrentTo(selectedToolNode);
            }

            ObservableCollection<IOption> options = new ObservableCollection<IOption> { new HelpOption() };
            options.Add((IOption)new ScreenshotOption(ToolCustomizer.CustomizeToolName));
            Options = options;
        }

        /// <summary>
        /// Both flags count the items the view currently passes, so they change with the filter and
        /// with nodes whose properties are all hidden.
        /// </summary>
        public bool IsFilterTextBoxVisible => Tools.OfType<object>().Count() > 1;

        public bool AreComponentGroupsCaptionsVisible => Tools.OfType<object>().Count() > 1;

        public ICollectionView Tools { get; set; }
        /// <summary>
        /// Write-only: each new value refilters the whole view, and if the previously current tool
        /// was filtered out, selection moves to the first remaining match.
        /// </summary>
        public string FilterString
        {
            set
            {
                _filter = value;
                Tools.Refresh();

                if (Tools.IsEmpty)
                {
                    return;
                }

                // For example, typing text that hides the selected tool leaves CurrentItem null,
                // so the first visible tool becomes current; if nothing matches, the selection
                // stays empty.
                if (Tools.CurrentItem == null)
                {
                    _ = Tools.MoveCurrentToFirst();
                }
            }
        }

        /// <summary>
        /// The command is created on first access and cached. A Reset statistic is counted on every
        /// execution, even when the parameter is not a ToolNode and nothing is reset.
        /// </summary>
        public ICommand ResetToolValuesToDefaultCommand => _resetToolValuesToDefault ?? (
_resetToolValuesToDefault = new RelayCommand2(tool =>
{
    StatisticsManager.IncreaseValue(ToolCustomizer.CustomizeToolName, StatisticsPropertyType.Reset);
    ResetToolValuesToDefault(tool as ToolNode);
}));


        public void Save()
        {
            // Iterates SourceCollection rather than the view, so tools hidden by the current
            // filter are also saved.
            foreach (ToolNode tool in Tools.SourceCollection.Cast<ToolNode>())
            {
                tool.Save();
            }
        }

        public void Cancel()
        {
            foreach (ToolNode tool in Tools.SourceCollection.Cast<ToolNode>())
            {
                tool.Cancel();
            }
        }

        /// <summary>
        /// A node whose properties are all hidden never appears, even with an empty filter;
        /// otherwise, a null or empty filter shows every node.
        /// </summary>
        private bool FilterTool(object item)
        {
            ToolNode toolNode = item as ToolNode;
            if (toolNode == null || toolNode.AreAllPropertiesHidden)
            {
                return false;
            }

            if (string.IsNullOrEmpty(_filter))
            {
                return true;
            }

            return toolNode.Match(_filter);
        }

        private void ResetToolValuesToDefault(ToolNode toolNode)
        {
            if (toolNode != null)
            {
                toolNode.ResetToDefault();
            }
        }

        public ObservableCollection<IOption> Options { get; }

        /// <summary>
        /// Falls back to the default help topic and the customize tool's statistics name unless the
        /// current tool resolves to a catalog entry with a non-negative help id. In that case both
        /// are taken from that entry.
        /// </summary>
        public void ShowHelp()
        {
            int helpId = DefaultHelpId;
            string statisticsName = ToolCustomizer.CustomizeToolName;

            ToolNode tool = Tools.CurrentItem as ToolNode;
            IDisplayable toolProvider = tool?.Customizer.Component;
            if (toolProvider != null)
            {
                ToolCatalog.ITool toolInfo = ComponentExtensions.ResolveComponent<ToolCatalog.ITool>(toolProvider);
                if (toolInfo != null && toolInfo.HelpId > -1)
                {
                    helpId = toolInfo.HelpId;
                    statisticsName = toolInfo.Name;
                }
            }

            StatisticsManager.IncreaseValue(statisticsName, StatisticsPropertyType.HelpGeneral);

            LocalizedHelpProvider.Instance.ShowHelp(null, helpId);
        }
    }
}
