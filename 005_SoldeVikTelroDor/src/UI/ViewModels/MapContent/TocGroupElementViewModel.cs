/*
 * A group node that builds a child view model for each of its source's Items, applying
 * initialFilter at every level, and exposes them through a filterable collection view. Its
 * IsSelected is derived from the children the view shows: empty gives false, all true gives true,
 * and any non-false gives null. For example, visible children true, true and false give null.
 * Setting it pushes the value down through SetIsSelected and then notifies upward once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;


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
using System.Windows.Data;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core.Customization_old;
using ArcGIS.Desktop.Editing;
using System.Collections;
using ArcGIS.Desktop.Editing.Attributes;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data.UtilityNetwork;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.MapContent
{
	public class TocGroupElementViewModel : TocElementViewModel
	{
		public TocGroupElementViewModel(IItemSource tocItem, TocElementViewModel parent, Func<IFeatureItem, bool> initialFilter = null, Predicate<object> liveFilter = null)
			: base((IFeatureItem)tocItem, parent)
		{

			var self = this;

			IEnumerable<IFeatureItem> q;
			if (initialFilter == null)
				q = tocItem.Items;
			else
				q = tocItem.Items.Where(initialFilter);

			// Select is lazy: the ObservableCollection constructor below enumerates it, so each
			// child is created once.
			IEnumerable<TocElementViewModel> all = q.Select(x => Create(x, self, initialFilter, liveFilter));


			ChildrenSource = new(all);
			// The filter is set on the collection's default view, so other users of that view see
			// the same filter.
			Children = CollectionViewSource.GetDefaultView(this.ChildrenSource);
			if (liveFilter != null)
				Children.Filter = liveFilter;
			return;
		}



		public override bool? IsSelected
		{
			get
			{
				
				// The view only yields items that pass the live filter, so hidden children count
				// neither here nor when the value is set.
				if(Children.IsEmpty)
					return false ;
				if(Children.OfType<TocElementViewModel>().All(x=>x.IsSelected == true))
					return true;
				if(Children.OfType<TocElementViewModel>().Any(x=>x.IsSelected != false))
					return null;
				return false ;
			}

			set
			{
				// An indeterminate (null) value clears the children.
				bool v = value == true;
				foreach(var c in Children.OfType<TocElementViewModel>())
					c.SetIsSelected(v);
				OnPropertyChanged(nameof(IsSelected));
				Parent?.UpdateIsSelected();
			}
		}


		/// <summary>
		/// Nested groups recurse, and each raises its own IsSelected on the way back.
		/// </summary>
		internal override void SetIsSelected(bool value)
		{
			// dont propagate change notifications
			foreach (var c in Children.OfType<TocElementViewModel>())
				c.SetIsSelected(value);
			OnPropertyChanged(nameof(IsSelected)); 
		}

		
		//==========================

		public ICollectionView Children { get; }

		public ObservableCollection<TocElementViewModel> ChildrenSource { get; }


	}
}
