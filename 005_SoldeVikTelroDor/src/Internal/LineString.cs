/*
 * Converts a KML line geometry between XML and objects. Parse lets the base KmlGeometry read its
 * part first, then fills the extrude, tessellate, altitude mode and coordinate properties. ToXml
 * starts from the base element and appends those values. Coordinates is set only by Parse or by a
 * caller, so ToXml needs one of them to have run first.
 */
using System;
using System.Xml.Linq;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
    // Summary:
    //     A LineString is a geometry element that defines a connected set of line
    //     segments. To specify altitude for its vertices, use the altitudeMode element.
    internal sealed class LineString : KmlGeometry, IAltitudeSettings, IVisibilityState
    {
        #region 成员字段
        /// <summary>
        /// 该类型的XML标签
        /// </summary>
        internal const string ElementTag = "LineString";
        /// <summary>
        /// LineString类型独有方法的XML标签
        /// </summary>
        private const string ElementTagExtrude = "extrude";
        private const string ElementTagTessellate = "tessellate";
        private const string ElementTagAltitudeMode = "altitudeMode";
        /// <summary/>
        private const bool DefaultExtrude = false;
        /// <summary/>
        private const bool DefaultTessellate = false;
        /// <summary/>
        private const AltitudeMode DefaultAltitudeMode = AltitudeMode.ClampToGround;
        #endregion

        #region 构造函数
        /// <summary>
        /// 建立一个新的LineString实例。
        /// </summary>
        public LineString()
            : base()
        {
        }
        #endregion

        #region 属性
        public bool IsExtruded { get; set; }


        public bool IsVisible { get; set; }


        public AltitudeMode AltitudeMode { get; set; }


        public CoordinateList Coordinates { get; set; }

        protected override string Tag => ElementTag;
        #endregion

        #region IMyElement成员
        // 读取XML元素数据
        protected internal override void Parse(XElement elem)
        {
            // The null check runs before base.Parse, so neither this class nor the base reads from
            // a missing element.
            if (elem == null)
            {
                throw new ArgumentNullException("元素解析器应当传入一个XElemenet");
            }
            base.Parse(elem);
            bool? extrude = XmlExtensions2.GetBool(elem, ElementTagExtrude);
            this.IsExtruded = extrude ?? DefaultExtrude;
            bool? tessellate = XmlExtensions2.GetBool(elem, ElementTagTessellate);
            // The tessellate value is kept in IsVisible, and ToXml writes IsVisible back under the
            // tessellate tag, so the flag round-trips unchanged.
            this.IsVisible = tessellate ?? DefaultTessellate;
            string altitudeMode = XmlExtensions2.GetString(elem, ElementTagAltitudeMode);
            // ToXml indexes AltitudeModeNames2 by AltitudeMode, so here the parsed text is matched
            // against its values, with DefaultAltitudeMode passed as the third argument.
            this.AltitudeMode = XmlExtensions2.FindKeyByValue(AltitudeModeNames.AltitudeModeNames2, altitudeMode, DefaultAltitudeMode);
            string coordinates = XmlExtensions2.GetString(elem, CoordinateList.CoordinatesTag);
            // A fresh list is built on every parse, so parsing into an existing instance replaces
            // its points instead of appending to them.
            this.Coordinates = new CoordinateList();
            this.Coordinates.ParseCoordinates(coordinates);
        }

        // 将对象数据保存到XML元素中
        protected internal override XElement ToXml()
        {
            XElement output = base.ToXml();
            output.Add(new XElement(ElementTagExtrude, this.IsExtruded));
            output.Add(new XElement(ElementTagTessellate, this.IsVisible));
            // Unlike extrude and tessellate, which XElement writes as true or false even at their
            // defaults, altitudeMode is left out when it is ClampToGround, the same constant Parse
            // uses when reading.
            if (this.AltitudeMode != DefaultAltitudeMode)
            {
                output.Add(new XElement(ElementTagAltitudeMode, AltitudeModeNames.AltitudeModeNames2[this.AltitudeMode]));
            }
            output.Add(new XElement(CoordinateList.CoordinatesTag, this.Coordinates.ToText()));
            return output;
        }
        #endregion
    }
}
