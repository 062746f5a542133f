/*
 * Reads and writes GPX routes. GpxRoute turns an rte element into GpxRoutePoint objects with
 * consecutive ids, and writes them back as child elements after its own base XML. All points of a
 * route share one GpxContext, which is built from the first rtept when none was set. PointOffset
 * must be set before reading so that ids continue on from earlier routes. GpxRoutePoint carries
 * one extra value, Sequence, which is exchanged through Metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GpxRoute : GalleryItem2, IPointListHolder
    {
        internal const string Tag = "rte";

        private System.Collections.Generic.IList<IPoint2D> routePoints;
        private GpxContext context;
        
        public GpxRoute(GpxContext parent) :
                base(parent)
        {
        }
        
        protected override string ElementTag
        {
            get
            {
                return "rte";
            }
        }
        
        public override GpxFeatureType FeatureType
        {
            get
            {
                return GpxFeatureType.Route;
            }
        }
        
        System.Collections.Generic.IList<IPoint2D> IPointListHolder.Points => RoutePoints;

        public System.Collections.Generic.IList<IPoint2D> RoutePoints
        {
            get
            {
                return this.routePoints;
            }
            set
            {
                this.routePoints = value;
            }
        }
        
        /// <summary>
        /// The base element comes first, then one child per point in list order. Points that don't
        /// implement IXmlSerializable2 are dropped by OfType, and a null list gives an element with
        /// no points.
        /// </summary>
        public override System.Xml.Linq.XElement ToXml(System.Xml.Linq.XNamespace parentNamespace = null)
        {
            System.Xml.Linq.XElement element = base.ToXml(parentNamespace);
 if (RoutePoints != null) {
    
                using (System.Collections.Generic.IEnumerator<IXmlSerializable2> en = RoutePoints.OfType<IXmlSerializable2>().GetEnumerator())
                {
 while (en.MoveNext()) {
              IXmlSerializable2 item = en.Current; element.Add(item.ToXml(parentNamespace));
    }
                }
 } return element; }
        
        public override void FromXml(System.Xml.Linq.XElement source)
        {
            System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> pointElements;
 // Null input, or an element that fails the ElementTag name check, returns at once and leaves the
 // previous points in place.
 if (source == null) return; if(!XmlAttributePresence.HasName(source, ElementTag)) return; 
    
            base.FromXml(source);
            int firstId = PointOffset+1;
 // The rtept elements are gathered into a list once, so the context lookup and the point loop see
 // the same elements. When no context was set, one is built from the first point element and
 // shared by every point.
 pointElements = ElementSelector.SelectElements(source, "rtept").ToList(); System.Collections.Generic.List<GpxRoutePoint> points;if (Context==null)
    Context = GpxContextBuilder.FromElement(pointElements.FirstOrDefault(), GpxFeatureType.RoutePoint);
    // Point n gets id PointOffset+1+n, so PointOffset 4 with three rtept elements gives ids 5, 6
    // and 7. The first point's description attribute then gets the largest id, 7 here. The list is
    // copied into a new IList<IPoint2D>, because a List<GpxRoutePoint> can't be assigned to it
    // directly.
    points = pointElements.Select((o, n) => { GpxRoutePoint wp = new GpxRoutePoint(Context); wp.Position = firstId + n; wp.SourceId = SourceId; wp.FromXml(o); return wp; }).ToList(); GpxRoutePoint first = points.FirstOrDefault(); if (first!= null) { string description = GpxFeatureBase.GpxFeatureNames.Description; first.SetAttributeValue(description, points.Max(o => o.Position)); }	RoutePoints = points.ToList<IPoint2D>();
}
        
        // The id of the point before the route's first point (GpxDocument counts the points of the routes read before it).
        internal int PointOffset { get; set; }

        internal GpxContext Context
        {
            get
            {
                return this.context;
            }
            set
            {
                this.context = value;
            }
        }
    }
    
    internal sealed class GpxRoutePoint : GpxPointBase
    {
        internal const string Tag = "rtept";
        private int sequence;
        
        public GpxRoutePoint(GpxContext parent) :
                base(parent)
        {
        }
        
        protected override string ElementTag
        {
            get
            {
                return "rtept";
            }
        }
        
        public override GpxFeatureType FeatureType
        {
            get
            {
                return GpxFeatureType.RoutePoint;
            }
        }
        
        public override object[] Metadata
        {
            get
            {
                return new object[] {
                        this.Sequence};
            
            }
            set
            {
    // Values are taken only when the array length matches the field name count that
    // BasicFieldSource reports for this point. A null entry, or one that Convert.ToInt32 rejects,
    // leaves Sequence unchanged because the exception is swallowed.
    if (!(value == null) && value.Length == BasicFieldSource.GetFieldNames(this).Length)
    {
        
                try
                {
                    if (!(value[0] == null))
                        this.Sequence = Convert.ToInt32(value[0]);
                }
                catch {}
    }
    }
        }	public int Sequence
        {
            get
            {
                return this.sequence;
            }
            set
            {
                this.sequence = value;
            }
        }

        /// <summary>
        /// One entry, matching the single value in Metadata.
        /// </summary>
        public static string[] ServiceFieldNames = new string[] { "" };
    }
}
