/*
 * Carries the resampling type of a connected raster layer's colorizer as an integer. ReadValues
 * takes it from the layer, or ApplyValues takes it from a dictionary, and either one stores it in
 * _value, which IsSupported writes into the colorizer. Detach keeps the layer's current type in
 * _newValue, and RestorePreviousState writes that back. A restore without an earlier Detach uses
 * whatever _newValue last held.
 */
using System;
using System.Collections.Generic;

using ArcGIS.Desktop.Mapping;


using static SoldeVik.TelroDor.Internal.MapMemberExtensions;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ResamplingTypeOption : MapPropertyBase
    {
        #region Constants

        public const string ResamplingTypeKey = "RESAMPLING_TYPE";
        /// <summary>
        /// Hides the inherited ValueKey, so this class reads and writes its single entry under this
        /// key.
        /// </summary>
        protected new const string ValueKey = "VALUE";

        #endregion

        #region Fields

        /// <summary>
        /// Holds the type to apply as the enum's integer value, while _newValue holds only the type
        /// Detach saved for undo.
        /// </summary>
        private int _value;
        private int _newValue;

        #endregion

        #region Constructors

        public ResamplingTypeOption() : base(Properties.Resources.Resampling)
        {
        }

        #endregion

        #region Properties

        public override string Caption => Properties.Resources.Resampling;

        #endregion

        #region Methods

        public override bool CanSelect(MapMember mapMember)
        {
            // CanSelect, CanHandle_ChangeSet and CanDelete share all three checks: the member must
            // pass the filter, be a raster layer and be connected.
            return MemberFilterHelper.IsMemberAvailable(this, mapMember)
            && mapMember is BasicRasterLayer
            && mapMember.ConnectionStatus == ConnectionStatus.Connected;
        }

        public override bool CanHandle_ChangeSet(MapMember mapMember)
        {
            return MemberFilterHelper.IsMemberAvailable(this, mapMember)
            && mapMember is BasicRasterLayer
            && mapMember.ConnectionStatus == ConnectionStatus.Connected;
        }

        public override bool CanDelete(MapMember mapMember)
        {
            return MemberFilterHelper.IsMemberAvailable(this, mapMember)
            && mapMember is BasicRasterLayer
            && mapMember.ConnectionStatus == ConnectionStatus.Connected;
        }

        protected override bool IsSupported(MapMember mapMember)
        {
            switch (mapMember)
            {
                case BasicRasterLayer layer:
                    // The colorizer is changed and then passed back through SetColorizer so the
                    // layer takes the new type. Casting the stored int back to the CIM enum gives
                    // the same member that ReadValues read.
                    var colorizer = layer.GetColorizer();
                    colorizer.ResamplingType = (ArcGIS.Core.CIM.RasterResamplingType)_value;
                    layer.SetColorizer(colorizer);
                    return true;
            }

            return false;
        }

        protected override void Detach(MapMember mapMember)
        {
            switch (mapMember)
            {
                case BasicRasterLayer layer:
                    var colorizer = layer.GetColorizer();
                    _newValue = (int)colorizer.ResamplingType;
                    break;
            }
        }

        protected override void RestorePreviousState(MapMember mapMember)
        {
            switch (mapMember)
            {
                case BasicRasterLayer layer:
                    var colorizer = layer.GetColorizer();
                    colorizer.ResamplingType = (ArcGIS.Core.CIM.RasterResamplingType)_newValue;
                    layer.SetColorizer(colorizer);
                    break;
            }
        }

        protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> dictionary)
        {
            switch (mapMember)
            {
                case BasicRasterLayer layer:
                    var colorizer = layer.GetColorizer();
                    _value = (int)colorizer.ResamplingType;
                    // Add throws if the dictionary already holds this key, and that exception is
                    // not caught here.
                    dictionary.Add(ValueKey, _value);
                    return true;
            }
            return false;
        }

        protected override bool ApplyValues(IReadOnlyDictionary<string, object> dictionary)
        {
            try
            {
                // The unboxing cast needs a boxed int. A missing key or another boxed type, such
                // as a long, throws, which ends in a log entry and a false result with _value
                // unchanged.
                _value = (int)dictionary[ValueKey];
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex, Properties.Resources.EX_WriteDictionary);
            }
            return false;
        }

        protected override void ClearState()
        {
            _value = CreateDefault<int>();
            _newValue = CreateDefault<int>();
            base.ClearState();
        }

        #endregion
    }
}
