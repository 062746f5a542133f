/*
 * Holds the metadata of one portal item as a mutable record: the item ID is fixed at construction,
 * while selection state, display text, thumbnail path, URL, tags, sort order, the
 * XMin/XMax/YMin/YMax bounds, item type and hosting flag are all set afterwards through plain
 * properties. No member validates or derives anything, so every value is exactly what a caller
 * last assigned.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PortalItemInfo
    {
        /// <summary>
        /// Readonly and without a setter, so it is the one value that cannot change after
        /// construction; it is not checked for null or empty.
        /// </summary>
        private readonly string itemId;
        /// <summary>
        /// False until set; changing it raises no notification, so a bound view does not refresh on
        /// its own.
        /// </summary>
        private bool isSelected;
        private string caption;
        private string thumbnailPath;
        private string description;
        private string summary;
        private string url;
        /// <summary>
        /// Stored as given, without copying, so a caller that keeps and changes the underlying
        /// collection changes what Tags returns; null until assigned.
        /// </summary>
        private IEnumerable<string> tags;
        /// <summary>
        /// Defaults to 0 like the other numeric fields, so items never given an order all share 0.
        /// </summary>
        private int sortOrder;
        /// <summary>
        /// The four bounds are independent fields; nothing keeps XMin at or below XMax or YMin at
        /// or below YMax, and all start at 0.
        /// </summary>
        private double xMin;
        private double xMax;
        private double yMin;
        private double yMax;
        /// <summary>
        /// A plain integer with no mapping in this type; 0 until set.
        /// </summary>
        private int itemType;
        private bool isHosted;

        public PortalItemInfo(string itemId)
        {
            this.itemId = itemId;
        }

        public string ItemId
        {
            get
            {
                return this.itemId;
            }
        }

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                this.isSelected = value;
            }
        }

        public string Caption
        {
            get
            {
                return this.caption;
            }
            set
            {
                this.caption = value;
            }
        }

        public string ThumbnailPath
        {
            get
            {
                return this.thumbnailPath;
            }
            set
            {
                this.thumbnailPath = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        public string Summary
        {
            get
            {
                return this.summary;
            }
            set
            {
                this.summary = value;
            }
        }

        public string Url
        {
            get
            {
                return this.url;
            }
            set
            {
                this.url = value;
            }
        }

        public IEnumerable<string> Tags
        {
            get
            {
                return this.tags;
            }
            set
            {
                this.tags = value;
            }
        }

        public int SortOrder
        {
            get
            {
                return this.sortOrder;
            }
            set
            {
                this.sortOrder = value;
            }
        }

        public double XMin
        {
            get
            {
                return this.xMin;
            }
            set
            {
                this.xMin = value;
            }
        }

        public double XMax
        {
            get
            {
                return this.xMax;
            }
            set
            {
                this.xMax = value;
            }
        }

        public double YMin
        {
            get
            {
                return this.yMin;
            }
            set
            {
                this.yMin = value;
            }
        }

        public double YMax
        {
            get
            {
                return this.yMax;
            }
            set
            {
                this.yMax = value;
            }
        }

        public int ItemType
        {
            get
            {
                return this.itemType;
            }
            set
            {
                this.itemType = value;
            }
        }

        public bool IsHosted
        {
            get
            {
                return this.isHosted;
            }
            set
            {
                this.isHosted = value;
            }
        }
    }
}
