/*
 * Captures, applies and rolls back three parts of a feature layer's CIM definition: a refresh
 * rate, its time unit and a time definition kept as a serialized string. ReadValues copies them
 * into fields and a parameter dictionary, and ApplyValues loads the fields from a dictionary.
 * IsSupported writes the fields onto the layer. Detach snapshots the layer into the original
 * fields, and RestorePreviousState writes that snapshot back. A member whose definition from
 * SingletonHolder01612.drju is not a CIMFeatureLayer makes each of these return or yield false
 * without changes.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class RefreshRateSetting : MapPropertyBase
    {
        public const string RefreshRateKey = "REFRESH_RATE";
        protected const string RefreshRateSettingKey = "REFRESH_RATE";
        protected const string RefreshRateUnitKey = "REFRESH_RATE_UNIT";
        protected const string TimeDefinitionXmlKey = "TIME_DEFINITION_XML";
        /// <summary>
        /// Pending values, set by ReadValues or ApplyValues and consumed by IsSupported. They stay
        /// 0.0, the enum default and null until then.
        /// </summary>
        private double refreshRate = 0.0;
        /// <summary>
        /// Snapshot fields filled only by Detach.
        /// </summary>
        private double originalRefreshRate = 0.0;
        private esriTimeUnits refreshRateUnit;
        private esriTimeUnits originalRefreshRateUnit;
        private string timeDefinitionXml = (string)null;
        private string originalTimeDefinitionXml = (string)null;

        public RefreshRateSetting()
          : base(StringResourceDecoder.Decrypt("\x52155\x47355\x344DD\x3443E\x344DB", 62903))
        {
        }

        public override string Caption => InstanceHolder1596.exhe();

        /// <summary>
        /// Selection, change sets and deletion accept FeatureLayer members only, with no further
        /// filter.
        /// </summary>
        public override bool CanSelect(MapMember mapMember) => mapMember is FeatureLayer;

        public override bool CanHandle_ChangeSet(
          MapMember mapMember)
        {
            return mapMember is FeatureLayer;
        }

        public override bool CanDelete(
          MapMember mapMember)
        {
            return mapMember is FeatureLayer;
        }

        /// <summary>
        /// Rate and unit go onto the layer definition itself. The time definition goes onto the
        /// object returned by FeatureLayerDefinitionAccessor.dsvc.
        /// </summary>
        protected override bool IsSupported(
          MapMember mapMember)
        {
            if (!(SingletonHolder01612.drju(mapMember as Layer) is CIMFeatureLayer cimLayer))
                return false;
            InstanceHolder1606.exhg(cimLayer, this.refreshRate);
            InstanceHolder1616.exhi(cimLayer, this.refreshRateUnit);
            // The string is parsed only when SingletonHolder2215.cnwv rejects it; otherwise the
            // time definition is set to null.
            InstanceHolder1636.exhm(FeatureLayerDefinitionAccessor.dsvc(cimLayer), SingletonHolder2215.cnwv(this.timeDefinitionXml) ? null : InstanceHolder1626.exhk(this.timeDefinitionXml, null));
            SingletonHolder03011.drkw(mapMember as Layer, cimLayer);
            return true;
        }

        protected override void Detach(MapMember mapMember)
        {
            if (!(SingletonHolder01612.drju(mapMember as Layer) is CIMFeatureLayer cimLayer))
                return;
            this.originalRefreshRate = InstanceHolder1646.exho(cimLayer);
            this.originalRefreshRateUnit = InstanceHolder1656.exhq(cimLayer);
            // Reads the time definition from the same sub-object IsSupported writes to. A missing
            // one is stored as null.
            CIMTimeDataDefinition timeDefinition = TimeDefinitionParser.eewu(FeatureLayerDefinitionAccessor.dsvc(cimLayer));
            this.originalTimeDefinitionXml = timeDefinition == null ? (string)null : SingletonHolder349.eivq(timeDefinition, serializationSettings);
        }

        protected override void RestorePreviousState(MapMember mapMember)
        {
            if (!(SingletonHolder01612.drju(mapMember as Layer) is CIMFeatureLayer cimLayer))
                return;
            InstanceHolder1606.exhg(cimLayer, this.originalRefreshRate);
            InstanceHolder1616.exhi(cimLayer, this.originalRefreshRateUnit);
            // A null snapshot string clears the time definition on restore.
            InstanceHolder1636.exhm(FeatureLayerDefinitionAccessor.dsvc(cimLayer), SingletonHolder2215.cnwv(this.originalTimeDefinitionXml) ? null : InstanceHolder1626.exhk(this.originalTimeDefinitionXml, null));
            SingletonHolder03011.drkw(mapMember as Layer, cimLayer);
        }

        protected override bool ReadValues(
          MapMember mapMember,
          Dictionary<string, object> parameters)
        {
            if (!(SingletonHolder01612.drju(mapMember as Layer) is CIMFeatureLayer cimLayer))
                return false;
            // The fields are refreshed before they are copied, so the dictionary and the fields
            // agree. The rate and unit go in boxed.
            this.refreshRate = InstanceHolder1646.exho(cimLayer);
            this.refreshRateUnit = InstanceHolder1656.exhq(cimLayer);
            CIMTimeDataDefinition timeDefinition = TimeDefinitionParser.eewu(FeatureLayerDefinitionAccessor.dsvc(cimLayer));
            this.timeDefinitionXml = timeDefinition == null ? (string)null : SingletonHolder349.eivq(timeDefinition, serializationSettings);
            DictionaryWriter.ewsn(parameters, StringResourceDecoder.Decrypt("", 62154), (object)this.refreshRate);
            DictionaryWriter.ewsn(parameters, StringResourceDecoder.Decrypt("", 60398), (object)this.refreshRateUnit);
            DictionaryWriter.ewsn(parameters, StringResourceDecoder.Decrypt("", 58977), (object)this.timeDefinitionXml);
            return true;
        }

        protected override bool ApplyValues(
          IReadOnlyDictionary<string, object> parameters)
        {
            try
            {
                // The unboxing casts need exact types: a boxed int stored for the rate throws
                // InvalidCastException. If a later read fails, the fields already assigned keep
                // their new values, while false is logged and returned.
                this.refreshRate = (double)DictionaryReader.ewsp(parameters, StringResourceDecoder.Decrypt("", 59603));
                this.refreshRateUnit = (esriTimeUnits)DictionaryReader.ewsp(parameters, StringResourceDecoder.Decrypt("", 57827));
                this.timeDefinitionXml = (string)DictionaryReader.ewsp(parameters, StringResourceDecoder.Decrypt("", 62856));
                return true;
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("\x52155\x47355\x344DD\x3443E\x344DC", 59017));
            }
            return false;
        }

        protected override void ClearState()
        {
            // CreateDefault supplies the reset value for every field, both pending and original,
            // before the base class clears its own state.
            this.refreshRate = MapPropertyBase.CreateDefault<double>();
            this.originalRefreshRate = MapPropertyBase.CreateDefault<double>();
            this.refreshRateUnit = MapPropertyBase.CreateDefault<esriTimeUnits>();
            this.originalRefreshRateUnit = MapPropertyBase.CreateDefault<esriTimeUnits>();
            this.timeDefinitionXml = MapPropertyBase.CreateDefault<string>();
            this.originalTimeDefinitionXml = MapPropertyBase.CreateDefault<string>();
            base.ClearState();
        }
    }
}
