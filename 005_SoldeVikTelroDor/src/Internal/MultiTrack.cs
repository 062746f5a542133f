/*
 * Converts a group of tracks, with one shared altitude mode and one interpolate flag, between KML
 * XML and objects. Parse lets the base read its part, then reads both settings. It then builds one
 * Track2 for each direct child whose local name is Track2.ElementTag, letting that track parse
 * itself. ToXml writes both settings, then appends each track's own element in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A container for a group of tracks, with:
    ///     altitudeMode
    ///     interpolate
    /// </summary>
    internal sealed class MultiTrack : KmlGeometry
    {
        #region 成员字段
        /// <summary>
        /// 该类型的XML标签
        /// </summary>
        internal const string ElementTag = "MultiTrack";
        /// <summary>
        /// MultiTrack类型独有方法的XML标签
        /// </summary>
        private const string ElementTagAltitudeMode = "altitudeMode";
        private const string ElementTagInterpolate = "interpolate";
        /// <summary/>
        private const AltitudeMode DefaultAltitudeMode = AltitudeMode.ClampToGround;
        /// <summary/>
        private const bool DefaultInterpolate = false;
        #endregion

        #region 构造函数
        /// <summary>
        /// 初始化一个新的MultiTrack实例。
        /// </summary>
        internal MultiTrack()
            : base()
        {
            // An empty list lets ToXml run on a new instance that has no tracks.
            this.Tracks = new List<Track2>();
        }
        #endregion

        #region 属性
        public AltitudeMode AltitudeMode { get; set; }

        public bool Interpolate { get; set; }

        /// <summary>
        /// 包含的一组Track元素集合。
        /// </summary>
        public List<Track2> Tracks { get; set; }

        protected override string Tag => ElementTag;
        #endregion

        #region IMyElement成员
        // 读取XML元素数据
        protected internal override void Parse(XElement elem)
        {
            if (elem == null)
            {
                throw new ArgumentNullException("元素解析器应当传入一个XElemenet");
            }
            base.Parse(elem);
            string altitudeMode = XmlExtensions2.GetString(elem, ElementTagAltitudeMode);
            this.AltitudeMode = XmlExtensions2.FindKeyByValue(AltitudeModeNames.AltitudeModeNames2, altitudeMode, DefaultAltitudeMode);
            // When GetBool yields null, Interpolate falls back to false.
            bool? interpolate = elem.GetBool(ElementTagInterpolate);
            this.Interpolate = interpolate ?? DefaultInterpolate;
            // 初始化几何体
            this.Tracks = new List<Track2>();
            // Tracks was just replaced, so a second Parse discards earlier tracks. Only direct
            // children are scanned, matched by local name, so namespace prefixes do not matter and
            // other children are ignored here.
            IEnumerable<XElement> childrens = (from r in elem.Elements()
                                               where r.Name.LocalName == Track2.ElementTag
                                               select r);
            foreach (var child in childrens.ToList())
            {
                Track2 track = new Track2();
                // Each child is parsed before it is added, so Tracks keeps the order of the
                // document.
                track.Parse(child);
                this.Tracks.Add(track);
            }

        }

        // 将对象数据保存到XML元素中
        protected internal override XElement ToXml()
        {
            XElement output = base.ToXml();
            // altitudeMode is always written here, even at ClampToGround, using the mode as the
            // key into AltitudeModeNames2.
            string altitudeMode = AltitudeModeNames.AltitudeModeNames2[this.AltitudeMode];
            output.Add(new XElement(ElementTagAltitudeMode, altitudeMode));
            // interpolate is written as 1 or 0, not the true/false text XElement would produce
            // from a bool.
            output.Add(new XElement(ElementTagInterpolate, this.Interpolate ? 1 : 0));
            foreach (Track2 track in this.Tracks)
            {
                output.Add(track.ToXml());
            }
            return output;
        }
        #endregion
    }
}
