/*
 * Holds a layer's minimum and maximum visibility scales. ReadValues or ApplyValues fill _value and
 * _visibilityScale, and IsSupported sets them on the layer as its minimum and maximum scale.
 * Detach saves the layer's current pair in _minimumScale and _maximumScale so RestorePreviousState
 * can put them back. IsSupported, Detach, RestorePreviousState and ReadValues cast the member with
 * as, so each expects a Layer.
 */
using System;
using System.Collections.Generic;

using ArcGIS.Desktop.Mapping;


using static SoldeVik.TelroDor.Internal.MapMemberExtensions;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ScaleRangeOption : MapPropertyBase
    {
        #region Constants

        public new const string Key = "SCALE";
        protected const string MaximumScaleKey = "MAXIMUM_SCALE";
        protected const string MinimumScaleKey = "MINIMUM_SCALE";

        #endregion

        #region Fields

        /// <summary>
        /// _value holds the minimum scale to apply and _visibilityScale the maximum one, while the
        /// other two fields hold the pair saved for restore.
        /// </summary>
        private double _value;
        private double _visibilityScale;
        private double _minimumScale;
        private double _maximumScale;

        #endregion

        #region Constructors

        public ScaleRangeOption() : base(Properties.Resources.Scale)
        {
        }

        #endregion

        #region Properties

        public override string Caption => Properties.Resources.Scale;

        #endregion

        #region Methods

        public override bool CanSelect(MapMember mapMember)
        {
            return mapMember is Layer && mapMember != null;
        }

        public override bool CanHandle_ChangeSet(MapMember mapMember)
        {
            return mapMember is Layer && mapMember != null;
        }

        public override bool CanDelete(MapMember mapMember)
        {
            // Unlike selecting or handling a change set, deleting is refused while IsInstant is
            // set.
            return !IsInstant
            && mapMember is Layer && mapMember != null;
        }

        protected override bool IsSupported(MapMember mapMember)
        {
            (mapMember as Layer).SetMinScale(_value);
            (mapMember as Layer).SetMaxScale(_visibilityScale);
            return true;
        }

        protected override void Detach(MapMember mapMember)
        {
            _minimumScale = (mapMember as Layer).MinScale;
            _maximumScale = (mapMember as Layer).MaxScale;
        }

        protected override void RestorePreviousState(MapMember mapMember)
        {
            (mapMember as Layer).SetMinScale(_minimumScale);
            (mapMember as Layer).SetMaxScale(_maximumScale);
        }

        protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> dictionary)
        {
            // MinScale goes under MaximumScaleKey and MaxScale under MinimumScaleKey. ApplyValues
            // reads the keys in the same pairing, so a round trip keeps each value in place:
            // MinScale 50000 and MaxScale 1000 give _value 50000 and _visibilityScale 1000 again.
            _value = (mapMember as Layer).MinScale;
            dictionary.Add(MaximumScaleKey, _value);
            _visibilityScale = (mapMember as Layer).MaxScale;
            dictionary.Add(MinimumScaleKey, _visibilityScale);
            return true;
        }

        protected override bool ApplyValues(IReadOnlyDictionary<string, object> dictionary)
        {
            bool result = false;
            try
            {
                // Both casts unbox and need boxed doubles. If the second one throws, the error is
                // logged and false is returned, but _value has already been overwritten.
                _value = (double)dictionary[MaximumScaleKey];
                _visibilityScale = (double)dictionary[MinimumScaleKey];
                result = true;
            }
            catch (Exception ex)
            {
                Log.Error(ex, Properties.Resources.EX_WriteDictionary);
            }
            return result;
        }

        protected override void ClearState()
        {
            _value = CreateDefault<double>();
            _visibilityScale = CreateDefault<double>();
            _minimumScale = CreateDefault<double>();
            _maximumScale = CreateDefault<double>();
            base.ClearState();
        }

        #endregion
    }
}
