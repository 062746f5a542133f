/*
 * Presents a Dataset as a table-of-contents item. By default it cannot be selected, edited or
 * carry attachments, and it reports an unknown geometry type; derived classes can override these
 * virtual members. The display name comes from ejaq() at construction, and dataset information is
 * gathered from ejap() on the QueuedTask worker. Items are equal when their datasets share the
 * same native Handle, and the hash uses that handle, so separate wrappers of one dataset match as
 * dictionary keys.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    public class DatasetTocItem : ITocItem
    {
        private readonly Dataset dataset;
        private string name;
        private readonly Object tag;

        internal DatasetTocItem(Dataset aDataset)
        {
            this.dataset = aDataset;
            this.Name = aDataset.ejaq();
        }

        internal Dataset Dataset
        {
            get
            {
                return this.dataset;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
            protected set
            {
                this.name = value;
            }
        }
        public bool IsValid
        {
            get
            {
                return true;
            }
        }
        public virtual bool IsSelectable
        {
            get
            {
                return false;
            }
        }
        public virtual bool IsEditable
        {
            get
            {
                return false;
            }
        }
        public virtual SoldeVik.TelroDor.Objects.Geometry.GeometryType GeometryType
        {
            get
            {
                return SoldeVik.TelroDor.Objects.Geometry.GeometryType.Unknown;
            }
        }
        public virtual bool SupportsAttachments
        {
            get
            {
                return false;
            }
        }

        public Task<IReadOnlyDictionary<string, string>> GetDatasetInfo()
        {
            // QueuedTask.Run schedules ReadDatasetInfo on ArcGIS Pro's worker thread, where core
            // data calls run. Awaiting the returned task yields the dictionary.
            return QueuedTask.Run<IReadOnlyDictionary<string, string>>(() => this.ReadDatasetInfo(), TaskCreationOptions.None);
        }

        public Object Tag
        {
            get
            {
                return this.tag;
            }
        }
        public override bool Equals(Object obj)
        {
            DatasetTocItem aDatasetTocItem;
            int num;
            // num is 0 only when obj is a DatasetTocItem, so a null or other-typed obj yields
            // false before any handle is read.
            if ((aDatasetTocItem = obj as DatasetTocItem) != null)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            return num == 0 && this.Dataset.Handle == aDatasetTocItem.Dataset.Handle;
        }
        public override int GetHashCode()
        {
            IntPtr handle = this.Dataset.Handle;
            return handle.GetHashCode();
        }

        private IReadOnlyDictionary<string, string> ReadDatasetInfo()
        {
            // ToDictionary throws ArgumentException if ejap() yields two tuples with the same
            // Item1.
            return this.Dataset.ejap().ToDictionary(i => i.Item1, i => i.Item2);
        }
    }
}
