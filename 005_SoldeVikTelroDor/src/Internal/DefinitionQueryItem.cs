/*
 * Represents a DefinitionQuery as a node in the ArcGIS Pro table-of-contents tree, built on
 * TOCItemViewModel. The constructor stores the query and assigns _contextMenuID from a decoded
 * resource string. ToString and Name read text from the query. When the query is null, ToString
 * returns null and Name returns an empty string. For selection, IsCompatibleWithSelection checks
 * the other tree entries reached from this node, and QueryDependentSelection picks dependent items
 * according to the selection intent. The node is always selectable and draggable, and Dispose does
 * nothing once the inherited _disposed flag is set.
 */
using ArcGIS.Desktop.Internal.Mapping.TOC;
using ArcGIS.Desktop.Mapping;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DefinitionQueryItem : TOCItemViewModel
    {
        private DefinitionQuery definitionQuery;
        private bool isFlagged;
        private ObservableCollection<ArcGIS.Desktop.Internal.Framework.Utilities.TreeViewItemViewModel> children;
        /// <summary>
        /// Both flags default to true and can only be changed by derived code; CanExpand and
        /// CanCheck expose them.
        /// </summary>
        protected bool canExpand = true;
        protected bool canCheck = true;

        public DefinitionQueryItem(DefinitionQuery definitionQuery, TOCControlViewModel control, ArcGIS.Desktop.Internal.Framework.Utilities.ITreeViewRootNode root, ArcGIS.Desktop.Internal.Framework.Utilities.TreeViewItemViewModel parent)
          : base(control, root, parent, false)
        {
          Slot017.coji(this, definitionQuery);
          this.definitionQuery = definitionQuery;
          _contextMenuID = StringResourceDecoder.Decrypt("", 58413);
          Slot018.cojk(this);
          Slot019.cojm(this, null);
        }

        public override string ToString()
        {
          DefinitionQuery query = this.definitionQuery;
          return query == null ? (string) null : SingletonHolder0804.cnlz(query);
        }

        public void Refresh()
        {
        }

        public override bool IsCompatibleWithSelection
        {
            get
            {
                // When this chain yields zero, no entries need checking and the node counts as
                // compatible.
                if (Slot023.coju(Slot022.cojs(Slot021.cojq(Slot020.cojo(this)))) == 0)
                    return true;
                // Enumerates the same chain whose zero value short-circuited above.
                IEnumerator<ArcGIS.Desktop.Internal.Framework.Utilities.TreeViewItemViewModel> enumerator = Slot024.cojw(Slot022.cojs(Slot021.cojq(Slot020.cojo(this))));
                try
                {
                  while (SingletonHolder0944.cnnb(enumerator))
                  {
                    ArcGIS.Desktop.Internal.Framework.Utilities.TreeViewItemViewModel current = Slot025.cojy(enumerator);
                    // Other definition-query nodes are skipped. Any other entry must be a
                    // TOCLayerViewModel whose object from SingletonHolder0844.cnmh is a
                    // FeatureLayer, and the first mismatch returns false. For example, entries
                    // [query node, feature-layer node] pass on to Slot026.coka, while [query node,
                    // raster-layer node] return false.
                    if (!(current is DefinitionQueryItem))
                    {
                      TOCLayerViewModel tocLayerViewModel = current as TOCLayerViewModel;
                      if (tocLayerViewModel == null || !(SingletonHolder0844.cnmh(tocLayerViewModel) is FeatureLayer))
                        return false;
                    }
                  }
                }
                finally
                {
                  // The enumerator is released in finally so it is handed to cnnd on the early
                  // false return as well.
                  if (enumerator != null)
                    SingletonHolder0954.cnnd(enumerator);
                }
                return Slot026.coka(this);
            }
        }

        public override bool IsSelectable
        {
            get
            {
                return true;
            }
        }

        public override void ItemProperties()
        {
          Slot027.cokc(this);
        }

        protected override void ItemSelected()
        {
          Slot028.coke(this);
        }

        /// <summary>
        /// No default value is set, so Children is null until something assigns it.
        /// </summary>
        public override ObservableCollection<ArcGIS.Desktop.Internal.Framework.Utilities.TreeViewItemViewModel> Children
        {
            get
            {
                return this.children;
            }
            set
            {
                this.children = value;
            }
        }

        public override ICollection<ArcGIS.Desktop.Internal.Framework.Utilities.TreeViewItemViewModel> QueryDependentSelection(ArcGIS.Desktop.Internal.Framework.Utilities.SelectionIntent intent = ArcGIS.Desktop.Internal.Framework.Utilities.SelectionIntent.Default)
        {
            Collection<ArcGIS.Desktop.Internal.Framework.Utilities.TreeViewItemViewModel> treeViewItemViewModelCollection = Slot029.cokg();
            // Default intent always adds the items from Slot030.coki; any intent other than
            // Default or Inclusive adds nothing.
            if (intent == ArcGIS.Desktop.Internal.Framework.Utilities.SelectionIntent.Default)
            {
              SingletonHolder0934.cnmz(treeViewItemViewModelCollection, Slot030.coki(this));
            }
            else if (intent == ArcGIS.Desktop.Internal.Framework.Utilities.SelectionIntent.Inclusive)
            {
              // All is true for an empty sequence, so Inclusive with no entries from Slot031.cokk
              // behaves like Default.
              if (Slot031.cokk(this).All(g => !Slot041.cole(g)))
                SingletonHolder0934.cnmz(treeViewItemViewModelCollection, Slot030.coki(this));
            }
            return treeViewItemViewModelCollection;
        }

        public override void Dispose()
        {
          if (_disposed)
            return;
          Slot032.cokm(this);
        }

        public DefinitionQuery DefinitionQuery
        {
            get
            {
                return this.definitionQuery;
            }
        }

        public string Name
        {
            get
            {
                // Unlike ToString, this returns an empty string rather than null for a missing
                // query, so bindings always get text.
                return this.definitionQuery != null ? Slot033.coko(this.definitionQuery) : "";
            }
        }

        public bool IsFlagged
        {
            get
            {
                return this.isFlagged;
            }
        }

        public string Tooltip
        {
            get
            {
                return StringResourceDecoder.Decrypt("", 63342);
            }
        }

        public bool FlagIsEnabled
        {
            get
            {
                return true;
            }
        }

        public string FlagTooltip
        {
            get
            {
                return StringResourceDecoder.Decrypt("", 60518);
            }
        }

        public bool CanCheck
        {
            get
            {
                return this.canCheck;
            }
        }

        public bool CanExpand
        {
            get
            {
                return this.canExpand;
            }
        }

        public override bool CanDrag
        {
            get
            {
                return true;
            }
        }

        public override object DraggedModel
        {
            get
            {
                return Slot039.cola(this);
            }
        }
    }
}
