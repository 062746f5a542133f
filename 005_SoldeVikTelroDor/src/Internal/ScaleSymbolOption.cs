/*
 * Carries a feature layer's scale-symbols flag as a bool. ReadValues takes the flag from the
 * layer, or ApplyValues takes it from a dictionary, into _value, which IsSupported writes with
 * SetScaleSymbols. Detach keeps the layer's flag in _newValue so RestorePreviousState can set it
 * back. Every switch ignores other member types, so IsSupported and ReadValues return false for
 * them.
 */
using System;
using System.Collections.Generic;

using ArcGIS.Desktop.Mapping;


using static SoldeVik.TelroDor.Internal.MapMemberExtensions;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ScaleSymbolOption : MapPropertyBase
    {
        #region Constants

        public const string ScaleSymbolKey = "SCALE_SYMBOL";
        /// <summary>
        /// Hides the inherited ValueKey so the flag is stored and read under this key.
        /// </summary>
        protected new const string ValueKey = "VALUE";

        #endregion

        #region Fields

        private bool _value;
        private bool _newValue;

        #endregion

        #region Constructors

        public ScaleSymbolOption() : base(Properties.Resources.SymbolScale)
        {
        }

        #endregion

        #region Properties

        public override string Caption => Properties.Resources.SymbolScale;

        #endregion

        #region Methods

        public override bool CanSelect(MapMember mapMember)
        {
            return mapMember is FeatureLayer;
        }

        public override bool CanHandle_ChangeSet(MapMember mapMember)
        {
            return mapMember is FeatureLayer;
        }

        public override bool CanDelete(MapMember mapMember)
        {
            // Selection and change handling only need a feature layer, while deletion also needs
            // IsInstant to be false.
            return !IsInstant
            && mapMember is FeatureLayer;
        }

        protected override bool IsSupported(MapMember mapMember)
        {
            switch (mapMember)
            {
                case FeatureLayer layer:
                    layer.SetScaleSymbols(_value);
                    return true;
            }

            return false;
        }

        protected override void Detach(MapMember mapMember)
        {
            switch (mapMember)
            {
                case FeatureLayer layer:
                    _newValue = layer.GetScaleSymbols();
                    break;
            }
        }

        protected override void RestorePreviousState(MapMember mapMember)
        {
            switch (mapMember)
            {
                case FeatureLayer layer:
                    layer.SetScaleSymbols(_newValue);
                    break;
            }
        }

        protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> dictionary)
        {
            switch (mapMember)
            {
                case FeatureLayer layer:
                    _value = layer.GetScaleSymbols();
                    // Add throws on a duplicate key, and unlike the failures in ApplyValues, that
                    // is not caught here.
                    dictionary.Add(ValueKey, _value);
                    return true;
            }
            return false;
        }

        protected override bool ApplyValues(IReadOnlyDictionary<string, object> dictionary)
        {
            try
            {
                // Needs a boxed bool under the key. A missing key or another type is logged and
                // gives false, leaving _value as it was.
                _value = (bool)dictionary[ValueKey];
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
            // Both fields go back to CreateDefault's value before the base clears its own state.
            _value = CreateDefault<bool>();
            _newValue = CreateDefault<bool>();
            base.ClearState();
        }

        #endregion
    }
}
