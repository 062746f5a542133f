/*
 * Captures, applies and rolls back the popup setup of a layer or standalone table, held between
 * calls as a serialized string. ReadValues takes the member's current popup into popupInfoXml and
 * a parameter dictionary, and ApplyValues reloads that string from a dictionary. IsSupported
 * writes popupInfoXml onto the member. Detach snapshots the popup into originalPopupInfoXml, which
 * RestorePreviousState writes back.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PopupInfoSetting : MapPropertyBase
    {
        public const string PopupInfoKeyName = "PopupInfo";
        protected const string ValueKey = "VALUE";
        /// <summary>
        /// Pending popup, filled by ReadValues or ApplyValues and consumed by IsSupported.
        /// </summary>
        private string popupInfoXml = (string)null;
        /// <summary>
        /// Snapshot taken by Detach and written back by RestorePreviousState.
        /// </summary>
        private string originalPopupInfoXml = (string)null;

        public PopupInfoSetting()
          : base(StringResourceDecoder.Decrypt("\x55046\x44349\x344DD\x3443E\x344D1", 59941))
        {
        }

        public override string Caption => InstanceHolder1536.exgs();

        /// <summary>
        /// Selecting, change-set handling and deleting share one rule: the member must pass
        /// MemberFilterHelper.ewsd and be a Layer or StandaloneTable.
        /// </summary>
        public override bool CanSelect(MapMember mapMember)
        {
            if (!MemberFilterHelper.ewsd((MapPropertyBase)this, mapMember))
                return false;
            return mapMember is Layer || mapMember is StandaloneTable;
        }

        public override bool CanHandle_ChangeSet(MapMember mapMember)
        {
            if (!MemberFilterHelper.ewsd((MapPropertyBase)this, mapMember))
                return false;
            return mapMember is Layer || mapMember is StandaloneTable;
        }

        public override bool CanDelete(MapMember mapMember)
        {
            if (!MemberFilterHelper.ewsd((MapPropertyBase)this, mapMember))
                return false;
            return mapMember is Layer || mapMember is StandaloneTable;
        }

        /// <summary>
        /// Applies the pending popup and reports whether the member type is handled. The string is
        /// parsed only when SingletonHolder2215.cnwv rejects it; otherwise null is set. The edited
        /// definition is then passed back with the member. Other member types return false with
        /// nothing written.
        /// </summary>
        protected override bool IsSupported(MapMember mapMember)
        {
            if (mapMember is Layer layer)
            {
                CIMBaseLayer cimLayer = SingletonHolder01612.drju(layer);
                InstanceHolder1556.exgw(cimLayer, !SingletonHolder2215.cnwv(this.popupInfoXml) ? InstanceHolder1546.exgu(this.popupInfoXml, null) : null);
                SingletonHolder03011.drkw(layer, cimLayer);
                return true;
            }
            if (!(mapMember is StandaloneTable standaloneTable))
                return false;
            CIMStandaloneTable cimTable = SingletonHolder02112.drke(standaloneTable);
            InstanceHolder1566.exgy(cimTable, !SingletonHolder2215.cnwv(this.popupInfoXml) ? InstanceHolder1546.exgu(this.popupInfoXml, null) : null);
            SingletonHolder03311.drlc(standaloneTable, cimTable);
            return true;
        }

        /// <summary>
        /// A member without a popup records null. A member of another type leaves the earlier
        /// snapshot untouched.
        /// </summary>
        protected override void Detach(MapMember mapMember)
        {
            if (mapMember is Layer layer)
            {
                CIMPopupInfo popupInfo = InstanceHolder1576.exha(SingletonHolder01612.drju(layer));
                this.originalPopupInfoXml = popupInfo == null ? (string)null : SingletonHolder349.eivq(popupInfo, serializationSettings);
            }
            else if (mapMember is StandaloneTable standaloneTable)
            {
                CIMPopupInfo popupInfo = InstanceHolder1586.exhc(SingletonHolder02112.drke(standaloneTable));
                this.originalPopupInfoXml = popupInfo == null ? (string)null : SingletonHolder349.eivq(popupInfo, serializationSettings);
            }
        }

        /// <summary>
        /// Mirrors IsSupported but uses the snapshot, so a null snapshot clears the popup instead
        /// of keeping the pending one.
        /// </summary>
        protected override void RestorePreviousState(MapMember mapMember)
        {
            if (mapMember is Layer layer)
            {
                CIMBaseLayer cimLayer = SingletonHolder01612.drju(layer);
                InstanceHolder1556.exgw(cimLayer, !SingletonHolder2215.cnwv(this.originalPopupInfoXml) ? InstanceHolder1546.exgu(this.originalPopupInfoXml, null) : null);
                SingletonHolder03011.drkw(layer, cimLayer);
            }
            else if (mapMember is StandaloneTable standaloneTable)
            {
                CIMStandaloneTable cimTable = SingletonHolder02112.drke(standaloneTable);
                InstanceHolder1566.exgy(cimTable, !SingletonHolder2215.cnwv(this.originalPopupInfoXml) ? InstanceHolder1546.exgu(this.originalPopupInfoXml, null) : null);
                SingletonHolder03311.drlc(standaloneTable, cimTable);
            }
        }

        /// <summary>
        /// The field and the dictionary entry get the same serialized string. An unsupported member
        /// returns false and changes neither.
        /// </summary>
        protected override bool ReadValues(
          MapMember mapMember,
          Dictionary<string, object> parameters)
        {
            CIMPopupInfo popupInfo;
            if (mapMember is Layer layer)
                popupInfo = InstanceHolder1576.exha(SingletonHolder01612.drju(layer));
            else if (mapMember is StandaloneTable standaloneTable)
                popupInfo = InstanceHolder1586.exhc(SingletonHolder02112.drke(standaloneTable));
            else
                return false;
            this.popupInfoXml = popupInfo == null ? (string)null : SingletonHolder349.eivq(popupInfo, serializationSettings);
            DictionaryWriter.ewsn(parameters, StringResourceDecoder.Decrypt("\x55046\x44349\x344DD\x3443E\x344DB", 58867), (object)this.popupInfoXml);
            return true;
        }

        /// <summary>
        /// A stored value that is not a string makes the cast throw before the assignment, so
        /// popupInfoXml keeps its old value. The error is logged and false is returned.
        /// </summary>
        protected override bool ApplyValues(
          IReadOnlyDictionary<string, object> parameters)
        {
            try
            {
                this.popupInfoXml = (string)DictionaryReader.ewsp(parameters, StringResourceDecoder.Decrypt("\x55046\x44349\x344DD\x3443E\x344DD", 60482));
                return true;
            }
            catch (Exception ex)
            {
                SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("\x55046\x44349\x344DD\x3443E\x344DC", 58423));
            }
            return false;
        }

        protected override void ClearState()
        {
            this.popupInfoXml = string.Empty;
            this.originalPopupInfoXml = string.Empty;
            base.ClearState();
        }
    }
}
