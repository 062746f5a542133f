/*
 * Builds the customization screen's tool list and routes the dialog's actions to it. The
 * constructor wraps each incoming customizer, drops those without available tool paths, and
 * exposes the rest as a sorted, filtered collection view whose current item starts at the
 * requested customizer. The write-only filter string, the reset command and help all act on that
 * view. Save and Cancel go to every node in the view's source, including nodes the filter hides.
 * The remaining members give the dialog fixed answers.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class CustomizeViewModel : BaseViewModel, IButtonListOptionalViewModel
    {
        private string _filter;
        private ICommand _resetToolValuesToDefault;
        private readonly ButtonListOptionsViewModel _buttonListOptions;

        public CustomizeViewModel(IEnumerable<ToolCustomizer> toolsCustomizers, ToolCustomizer selectedCustomizer = null)
        {
            // Only customizers with at least one available tool path become nodes, so a customizer
            // with none never appears and cannot be selected.
            List<ToolNode> treeItems = new List<ToolNode>();

            foreach (ToolCustomizer toolsCustomizer in toolsCustomizers)
            {
                OriginalToolsCustomizer originalToolsCustomizer = new OriginalToolsCustomizer(toolsCustomizer);

                if (originalToolsCustomizer.AvailableToolsPaths.Any())
                    treeItems.Add(new ToolNode(originalToolsCustomizer));
            }

            // When no node matches, this is null, and the MoveCurrentTo call below falls back to
            // the first item.
            ToolNode selectedToolNode = treeItems.FirstOrDefault(a => a.ToolsCustomizer == selectedCustomizer);

            Tools = new CollectionViewSource { Source = treeItems }.View;

            // The filter is not attached yet, so this count covers every node. For example, three
            // customizers where one has no paths give two nodes, so the Text and TopLevelNode
            // sorts are added ahead of UiOrder.
            if (IsFilterTextBoxVisible)
            {
                Tools.SortDescriptions.Add(new SortDescription("Text", ListSortDirection.Ascending));
                Tools.SortDescriptions.Add(new SortDescription("TopLevelNode", ListSortDirection.Ascending));
            }

            // UiOrder is always applied. When the text sorts are present it only orders nodes
            // whose Text and TopLevelNode are equal.
            Tools.SortDescriptions.Add(new SortDescription("UiOrder", ListSortDirection.Ascending));

            Tools.Filter = FilterTool;

            // MoveCurrentTo returns false when the node is null or is excluded by FilterTool, so
            // the first visible node is selected instead.
            if (!Tools.MoveCurrentTo(selectedToolNode))
                Tools.MoveCurrentToFirst();

            _buttonListOptions = new ButtonListOptionsViewModel(this) { IsVisible =  false};
        }

        /// <summary>
        /// Counts the items the view currently exposes, so the result depends on the filter in
        /// force when it is read.
        /// </summary>
        public bool IsFilterTextBoxVisible => Tools.OfType<object>().Count() > 1;
        public bool AreComponentGroupsCaptionsVisible => Tools.OfType<object>().Count() > 1;

        public ICollectionView Tools { get; set; }

        public string FilterString
        {
            set
            {
                // The filter is lower-cased once here. A null value stays null, and FilterTool
                // then lets every node with parameters through.
                _filter = value?.ToLower();
                Tools.Refresh();

                // Refresh clears the current item when it is filtered out, so the first remaining
                // node is selected to keep a selection whenever anything is visible.
                if (!Tools.IsEmpty && Tools.CurrentItem == null)
                    Tools.MoveCurrentToFirst();
            }
        }

        public ButtonListOptionsViewModel ButtonListOptions
        {
            get { return _buttonListOptions; }
        }

        public ICommand ResetToolValuesToDefaultCommand
        {
            get
            {
                // The command is created on first read and cached. A parameter that is not a
                // ToolNode becomes null and resets nothing.
                return _resetToolValuesToDefault ?? (_resetToolValuesToDefault = new RelayCommand(obj =>
                {
                    Analytics.TrackEvent(ReportButtonListConstants.ButtonTracking, StatisticsPropertyType.Reset);

                    ResetToolValuesToDefault(obj as ToolNode);
                }));
            }
        }

        public void Save()
        {
            // This iterates the unfiltered source collection, so nodes hidden by the current
            // filter are saved as well.
            foreach (ToolNode customizer in Tools.SourceCollection.Cast<ToolNode>())
            {
                customizer.Save();
            }
        }

        public void Cancel()
        {
            foreach (ToolNode customizer in Tools.SourceCollection.Cast<ToolNode>())
            {
                customizer.Cancel();
            }
        }

        private bool FilterTool(object item)
        {
            if (!(item is ToolNode toolNode))
                return false;

            // A node without tool parameters is hidden whatever the filter text is.
            if (!toolNode.Customizer.ToolParameters.Any())
                return false;

            return string.IsNullOrWhiteSpace(_filter) || toolNode.Filter(_filter);
        }

        private void ResetToolValuesToDefault(ToolNode toolNode)
        {
            toolNode?.Default();
        }

        public string HelpName
        {
            get { return "Customize"; }
        }

        public void ShowHelp()
        {
            int helpId = 16687;

            // This falls back to the general help id when nothing is selected or the selected
            // tool's editable component is not a Components. Otherwise the component's own id is
            // used when it is zero or more.
            if (!(Tools.CurrentItem is ToolNode tool))
            {
                MessagesHelper.DisplayHelpFile(new ThisAddIn(), null, helpId);
                return;
            }

            SoldeVik.TelroDor.Core.IComponent component = tool.Customizer.GetEditableComponent();
            if (!(component is Components components))
            {
                MessagesHelper.DisplayHelpFile(new ThisAddIn(), null, helpId);
                return;
            }

            int toolHelpId = components.ComponentHelpId;
            MessagesHelper.DisplayHelpFile(new ThisAddIn(), null, toolHelpId > -1 ? toolHelpId : helpId);
        }

        public bool CanSave
        {
            get { return false; }
        }

        public bool CanScreenshot
        {
            get { return true; }
        }

        public bool IsCustomizable
        {
            get { return false; }
        }

        public bool IsScreenshotEnabled
        {
            get { return true; }
        }

        public bool IsSaveEnabled
        {
            get { return false; }
        }

        public string VideoId
        {
            get { return string.Empty; }
        }

        public ICommand SaveCommand
        {
            get { return null; }
        }

        public ComponentEventArgs ReportParameters
        {
            get { return null; }
        }

        public ComponentEventArgs CustomTool
        {
            get { return null; }
        }
    }
}
