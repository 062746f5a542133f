/*
 * Orders catalog rows for a sortable grid column. Parent rows come first, then folder-connection
 * items are grouped apart from other items, and remaining pairs are ordered by the ItemViewModel
 * property named in SortMemberPath. Direction flips the sign of every result except the parent-row
 * cases.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.View.AttachedBehavior;
using SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

namespace SoldeVik.TelroDor.UI.View.SmartCatalog
{
  public class CatalogColumnComparer : IGridViewColumnComparer, IComparer<ItemViewModel>
  {
    private PropertyInfo _propertyInfo;
    private ListSortDirection? _direction;
    private string _memberPath;

    public CatalogColumnComparer()
    {
    }

    public ListSortDirection? Direction
    {
      get => this._direction;
      set => this._direction = value;
    }

    public string SortMemberPath
    {
      get => this._memberPath;
      set
      {
        this._memberPath = value;
        // The property is looked up once by reflection, so SortMemberPath must be set before any
        // comparison.
        this._propertyInfo = typeof (ItemViewModel).GetProperty(this._memberPath);
      }
    }

    public int Compare(object x, object y)
    {
      return this.Compare((ItemViewModel) x, (ItemViewModel) y);
    }

    public int Compare(ItemViewModel x, ItemViewModel y)
    {
      bool isX = x is ParentItemViewModel;
      if (isX)
        return -1;
      bool isY = y is ParentItemViewModel;
      if (isY)
        return 1;
      // A null Direction counts as ascending, giving 1; descending gives -1.
      int direction = this._direction.HasValue ? (this._direction.Value == ListSortDirection.Ascending ? 1 : -1) : 1;
      SoldeVik.TelroDor.Tools.SmartCatalog.ItemWrapper otherWrapper = y.Item;
      bool flag1 = x.Item is FolderConnectionWrapper;
      bool flag2 = otherWrapper is FolderConnectionWrapper;
      // When ascending, a folder connection sorts before a non-folder item (returns -1); when
      // descending, it sorts after.
      if (flag1 && !flag2)
        return -direction;
      if (!flag1 && flag2)
        return direction;
      object xValue = this._propertyInfo.GetValue((object) x);
      object yValue = this._propertyInfo.GetValue((object) y);
      // Comparer.Default compares the values through IComparable.
      int cmp = Comparer.Default.Compare(xValue, yValue);
      return direction * cmp;
    }
  }
}
