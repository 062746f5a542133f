/*
 * MultiGeometry keeps an ordered list of child Geometry2 objects. ReadKml creates one child per
 * recognised geometry element through CreateInstance, and WriteKml appends each child's Write
 * output to the base element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class MultiGeometry : Geometry2
    {
        internal const string MultiGeometryName = "MultiGeometry";

        private List<Geometry2> _Geometries;

        public MultiGeometry()
        {
            _Geometries = new List<Geometry2>();
        }

        /// <summary>
        /// The caller's list object itself is stored, so changes through either reference are
        /// shared. A null list must be replaced through Geometries before reading or writing.
        /// </summary>
        public MultiGeometry(List<Geometry2> geoms)
        {
            _Geometries = geoms;
        }

        #region Properties

        public List<Geometry2> Geometries
        {
            get
            {
                return _Geometries;
            }
            set
            {
                _Geometries = value;
            }
        }

        #endregion Properties

        #region Geometry2 Implementation

        protected override string ElementName => MultiGeometryName;

        protected internal override void ReadKml(XElement el)
        {
            if (el == null)
            {
                throw new ArgumentNullException(nameof(el));
            }

            base.ReadKml(el);
            // An empty element has no children, so reading stops after the base part.
            if (el.IsEmpty)
                return;

            var els = el.ChildElementsByName(Geometry2.ElementNames).ToList();
            foreach (var e in els)
            {
                var geom = CreateInstance(e);
                // Children for which CreateInstance returns null are skipped. Geometries is not
                // cleared first, so parsed children are appended to existing entries.
                if (geom == null)
                    continue;
                Geometries.Add(geom);
            }
        }

        protected internal override XElement WriteKml()
        {
            XElement el = base.WriteKml();

            foreach (var e in Geometries)
            {
                el.Add(e.Write());
            }

            return el;
        }

        #endregion Geometry2 Implementation
    }
}
