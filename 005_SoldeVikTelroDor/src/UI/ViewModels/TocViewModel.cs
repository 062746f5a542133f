/*
 * Builds the selectable tree of a map's layers and raster layers for a table-of-contents picker.
 * The constructor runs both layer lists through an optional filter into an asynchronously loaded
 * collection, and CreateTocElement wraps each node, turning layer sources into group elements that
 * reuse the same factory for their children. Selection goes through SelectedElement, which raises
 * SelectionChanged. The Enter/left-click command also raises SelectionChangedByEnterOrLeftClick
 * and is disabled while MultiSelect is on. GetFlattenedElementsAsync awaits loading and returns
 * every element, with each group placed ahead of its descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;
using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public class TocViewModel : BaseViewModel
  {
    private TocElementViewModel _selectedElement;
    private bool _multiSelect;
    private bool _needConfirmation;
    private bool _showSymbols;
    private ICommand _selectItemByEnterOrMouseLeftButton;
    private ICommand _close;

    public event EventHandler SelectionChanged;

    public event EventHandler SelectionChangedByEnterOrLeftClick;

    public event EventHandler Populated;

    public event EventHandler ClosingRequested;

    /// <summary>
    /// Layers are enumerated before raster layers, and a null filterFunc keeps every node; the
    /// filter and canSelectGroup are also handed to each group element created below.
    /// </summary>
    public TocViewModel(IMap map, Func<IMapNode, bool> filterFunc, bool canSelectGroup = false)
    {
      if (map == null)
        throw new ArgumentNullException(nameof (map));
      // Root elements get a null parent.
      this.Elements = WrapperFactory.Wrap<TocElementViewModel>(AsyncSequenceHelpers.Select<IMapNode, TocElementViewModel>(AsyncSequenceHelpers.Where<IMapNode>(AsyncSequenceHelpers.Concat<IMapNode>(map.Layers.OfType<IMapNode>(), map.RasterLayers.OfType<IMapNode>()), (Func<IMapNode, bool>) (x => filterFunc == null || filterFunc(x))), (Func<IMapNode, TocElementViewModel>) (x => this.CreateTocElement(x, filterFunc, canSelectGroup, (TocElementViewModel) null))));
    }

    public bool MultiSelect
    {
      get => this._multiSelect;
      set
      {
        // Returning early on an equal value means no changing or changed notification is raised.
        if (value == this._multiSelect)
          return;
        this.OnPropertyChanging(nameof (MultiSelect));
        this._multiSelect = value;
        this.OnPropertyChanged(nameof (MultiSelect));
      }
    }

    public bool NeedConfirmation
    {
      get => this._needConfirmation;
      set
      {
        if (value == this._needConfirmation)
          return;
        this.OnPropertyChanging(nameof (NeedConfirmation));
        this._needConfirmation = value;
        this.OnPropertyChanged(nameof (NeedConfirmation));
      }
    }

    /// <summary>
    /// An enumeration of the root "branches" in the tree.
    /// Each branch may have more sub-branches.
    /// </summary>
    public AsyncLoadedCollection<TocElementViewModel> Elements { get; }

    public TocElementViewModel SelectedElement
    {
      get => this._selectedElement;
      set
      {
        // SetProperty's result is ignored, so SelectionChanged fires on every assignment, even
        // when the same element is set again.
        this.SetProperty<TocElementViewModel>(ref this._selectedElement, value, nameof (SelectedElement));
        this.OnSelectionChanged(EventArgs.Empty);
      }
    }

    public bool ShowSymbols
    {
      get => this._showSymbols;
      set => this.SetProperty<bool>(ref this._showSymbols, value, nameof (ShowSymbols));
    }

    public ICommand SelectItemByEnterOrMouseLeftButton
    {
      get
      {
        // The command is built on first access and cached, so bindings always see the same
        // instance.
        return this._selectItemByEnterOrMouseLeftButton ?? (this._selectItemByEnterOrMouseLeftButton = (ICommand) new RelayCommand((Action<object>) (parameter =>
        {
          // Parameters that are not elements, and elements that are not selectable, are ignored,
          // and then neither event fires.
          if (!(parameter is TocElementViewModel tocElementViewModel) || !tocElementViewModel.IsSelectable)
            return;
          this.SelectedElement = tocElementViewModel;
          this.OnSelectionChangedByEnterOrLeftClick(EventArgs.Empty);
        }), (Func<object, bool>) (p => !this.MultiSelect)));
      }
    }

    public ICommand Close
    {
      get
      {
        // Closing only raises ClosingRequested; no state of this model is changed.
        return this._close ?? (this._close = (ICommand) new RelayCommand((Action<object>) (parameter =>
        {
          EventHandler closingRequested = this.ClosingRequested;
          if (closingRequested == null)
            return;
          closingRequested((object) this, EventArgs.Empty);
        })));
      }
    }

    public async Task<IReadOnlyList<TocElementViewModel>> GetFlattenedElementsAsync()
    {
      List<TocElementViewModel> selectedElements = new List<TocElementViewModel>();
      // Awaiting LoadTask makes the result cover every root element once loading has finished.
      foreach (TocElementViewModel element in await this.Elements.LoadTask)
        selectedElements.AddRange(await this.GetFlattenedElementsAsync(element));
      return (IReadOnlyList<TocElementViewModel>) selectedElements;
    }

    private async Task<IEnumerable<TocElementViewModel>> GetFlattenedElementsAsync(TocElementViewModel tocElement)
    {
      // A non-group element flattens to a one-item sequence holding just itself.
      if (!(tocElement is TocGroupElementViewModel groupElement))
        return tocElement.ToSingleSequence<TocElementViewModel>();
      IEnumerable<TocElementViewModel> children = await groupElement.Children.LoadTask;
      // A group's children are flattened concurrently, and the results are joined after the group
      // itself. For example, a group G holding layer A and group H with layer B yields G first,
      // then A, H and B, with H ahead of B.
      IEnumerable<TocElementViewModel>[] flattenedChildren = await children.Select<TocElementViewModel, Task<IEnumerable<TocElementViewModel>>>((Func<TocElementViewModel, Task<IEnumerable<TocElementViewModel>>>) (async x => await this.GetFlattenedElementsAsync(x))).WhenAllResults<IEnumerable<TocElementViewModel>>();
      IEnumerable<TocElementViewModel> descendants = ((IEnumerable<IEnumerable<TocElementViewModel>>) flattenedChildren).SelectMany<IEnumerable<TocElementViewModel>, TocElementViewModel>((Func<IEnumerable<TocElementViewModel>, IEnumerable<TocElementViewModel>>) (x => x));
      return tocElement.ToSingleSequence<TocElementViewModel>().Concat<TocElementViewModel>(descendants);
    }

    protected virtual void OnSelectionChanged(EventArgs e)
    {
      EventHandler selectionChanged = this.SelectionChanged;
      if (selectionChanged == null)
        return;
      selectionChanged((object) this, e);
    }

    protected virtual void OnSelectionChangedByEnterOrLeftClick(EventArgs e)
    {
      EventHandler orLeftClick = this.SelectionChangedByEnterOrLeftClick;
      if (orLeftClick == null)
        return;
      orLeftClick((object) this, e);
    }

    private TocElementViewModel CreateTocElement(
      IMapNode tocItem,
      Func<IMapNode, bool> filter,
      bool canSelectGroup,
      TocElementViewModel parent = null)
    {
      try
      {
        // Group elements receive this method as their factory, which is how nested layer sources
        // become nested groups.
        return tocItem is ILayerSource<ILayer> layerSource ? new TocGroupElementViewModel(layerSource, parent, new Func<IMapNode, Func<IMapNode, bool>, bool, TocElementViewModel, TocElementViewModel>(this.CreateTocElement), filter, canSelectGroup) : new TocElementViewModel(tocItem, parent);
      }
      finally
      {
        // Because this runs in finally, Populated is raised once for each element created, and
        // also when construction throws.
        EventHandler populated = this.Populated;
        if (populated != null)
          populated((object) this, EventArgs.Empty);
      }
    }
  }
}
