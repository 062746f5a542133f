/*
 * A tree node for a table-of-contents checkbox list that wraps one IFeatureItem and holds a
 * three-state selection. Setting IsSelected stores the value and then walks up the parent chain so
 * each ancestor re-raises its own IsSelected. The Create factory builds a group node when the item
 * is also an IItemSource and a plain leaf otherwise.
 */
using System;
using System.ComponentModel;


using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Threading.Tasks;


using DocumentFormat.OpenXml.Bibliography;
using SoldeVik.TelroDor.Core;
using System.Windows;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core.Customization_old;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Editing.Attributes;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data.UtilityNetwork;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.MapContent
{
	public class TocElementViewModel : BaseViewModel<IFeatureItem>
	{
		/// <summary>
		/// Stays null for a root node, which ends the upward walks.
		/// </summary>
		TocElementViewModel parent = null;

		public TocElementViewModel(IFeatureItem tocItem, TocElementViewModel parent)
		{
			this.Model = tocItem;
			this.parent = parent;
		}
		internal TocElementViewModel? Parent => parent;
		public string DisplayName => Model.Name;
		public bool IsValid => Model.IsValid;

		bool? _isSelectedBackingField = false;

		public virtual bool? IsSelected
		{
			get => _isSelectedBackingField;
			set
			{
				SetProperty(ref _isSelectedBackingField, value, nameof(IsSelected));
				// A group's state is computed from its children, so each ancestor must re-raise
				// IsSelected to refresh.
				Parent?.UpdateIsSelected();
			}
		}

		/// <summary>
		/// Used when a parent pushes its state down: it does not notify the parent, so the parent
		/// raises once instead of once per child.
		/// </summary>
		internal virtual void SetIsSelected(bool value)
		{
			SetProperty(ref _isSelectedBackingField, value, nameof(IsSelected));
		}

		// to force refresh
		internal void UpdateIsSelected()
		{
			// Raises at this level and then recurses to the root.
			OnPropertyChanged(nameof(IsSelected));
			Parent?.UpdateIsSelected();
		}



		//=============== Others

		internal static TocElementViewModel Create(IFeatureItem item, TocElementViewModel parent = null, Func<IFeatureItem, bool> initialFilter = null, Predicate<object> liveFilter = null)
		{
			

			// The filters only matter for groups; a leaf ignores them.
			if(item is IItemSource g)
				return new TocGroupElementViewModel(g, parent, initialFilter, liveFilter);
			else
				return new TocElementViewModel(item, parent);
		}


	}
}
