using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Summary:
    ///     A container for zero or more geometry primitives associated with the same
    ///     feature.
    /// Remarks:
    ///     Like all container elements, MultiGeometry can contain zero child elements,
    ///     which is useful if you want to prepopulate your KML for authoring purposes.
    /// </summary>
    internal sealed class MultiGeometry : KmlGeometry
    {
        #region 成员字段
        /// <summary>
        /// 该类型的XML标签
        /// </summary>
        internal const string ElementTag = "MultiGeometry";
        #endregion

        #region 构造函数
        /// <summary>
        /// 建立新的几何体集合类。
        /// </summary>
        public MultiGeometry()
            : base()
        {
            // 初始化类变量
            this.Geometries = new List<KmlGeometry>();
        }

        // 加载一个几何体集合
        public MultiGeometry(List<KmlGeometry> geometrys)
        {
            this.Geometries = geometrys;
        }
        #endregion

        #region 属性
        /// <summary>
        /// 包含的一系列几何体元素集合。
        /// </summary>
        public List<KmlGeometry> Geometries { get; set; }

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
            if (elem.HasElements)
            {
                foreach (var actual in elem.Elements().Where(p => KmlGeometry.GeometryTags.Contains(p.Name.LocalName)).ToList())
                {
                    KmlGeometry geom = KmlGeometry.CreateGeometry(actual);
                    if (geom != null)
                    {
                        this.Geometries.Add(geom);
                    }
                }
            }
        }

        // 将对象数据保存到XML元素中
        protected internal override XElement ToXml()
        {
            XElement output = base.ToXml();
            foreach (KmlGeometry geom in this.Geometries)
            {
                output.Add(geom.ToXml());
            }
            return output;
        }
        #endregion
    }
}
