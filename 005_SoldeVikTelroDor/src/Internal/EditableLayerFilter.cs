/*
 * Tracks whether a feature layer or standalone table is editable, through the hooks of the
 * MapPropertyBase base class. ReadValues reads the member's current flag into the editable field
 * and into the dictionary, and ApplyValues loads editable from a dictionary instead. IsSupported
 * then writes that held flag onto the member. Detach saves the member's flag in originalEditable,
 * and RestorePreviousState writes that saved value back, so Detach must run first for the restore
 * to carry the member's real earlier state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class EditableLayerFilter : MapPropertyBase
    {
        public const string EditableKey = "EDITABLE";
        protected const string ValueKey = "VALUE";
        /// <summary>
        /// Holds the value that IsSupported writes to the member; ReadValues and ApplyValues set
        /// it.
        /// </summary>
        private bool editable;
        /// <summary>
        /// Set only by Detach and ClearState; RestorePreviousState writes it back to the member.
        /// </summary>
        private bool originalEditable;

        public EditableLayerFilter() : base(StringResourceDecoder.Decrypt("", 58463)) { }

        public override string Caption => CaptionProvider.GetCaption();

        public override bool CanSelect(MapMember a) => a is FeatureLayer || a is StandaloneTable;

        public override bool CanHandle_ChangeSet(MapMember a) => a is FeatureLayer || a is StandaloneTable;

        public override bool CanDelete(MapMember a)
        {
            // When IsInstant is true, deletion is refused for every member type, before the type
            // checks run.
            if (!!IsInstant) { return false; }
            if (a is FeatureLayer) { return true; }
            return a is StandaloneTable;
        }

        /// <summary>
        /// Besides reporting support, this writes the held editable flag onto the member, so it
        /// changes the layer or table as a side effect.
        /// </summary>
        protected override bool IsSupported(MapMember a)
        {
            if (a is FeatureLayer b) {
                FeatureLayerEditWriter.Write(b, editable);
                return true;
            }
            if (a is StandaloneTable c) {
                StandaloneTableEditWriter.Write(c, editable);
                return true;
            }
            return false;
        }

        protected override void Detach(MapMember a)
        {
            if (a is FeatureLayer b) {
                originalEditable = FeatureLayerEditReader.Read(b);
            }
            if (a is StandaloneTable c) {
                originalEditable = StandaloneTableEditReader.Read(c);
            }
        }

        protected override void RestorePreviousState(MapMember a)
        {
            if (a is FeatureLayer b) {
                FeatureLayerEditWriter.Write(b, originalEditable);
            }
            if (a is StandaloneTable c) {
                StandaloneTableEditWriter.Write(c, originalEditable);
            }
        }

        protected override bool ReadValues(MapMember a, Dictionary<string, object> b)
        {
            if (a is FeatureLayer c) {
                editable = FeatureLayerEditReader.Read(c);
                DictionaryWriter.Write(b, StringResourceDecoder.Decrypt("", 60766), editable);
                return true;
            }
            if (a is StandaloneTable d) {
                editable = StandaloneTableEditReader.Read(d);
                DictionaryWriter.Write(b, StringResourceDecoder.Decrypt("", 60766), editable);
                return true;
            }
            return false;
        }

        protected override bool ApplyValues(IReadOnlyDictionary<string, object> a)
        {
            // If the read value is not a bool, the cast throws; the exception is logged, editable
            // keeps its old value and the method returns false.
            try { editable = (bool)DictionaryReader.Read(a, StringResourceDecoder.Decrypt("", 62541)); return true; } catch (Exception b) { SingletonHolder0384.LogError(b, StringResourceDecoder.Decrypt("", 61136)); }
            return false;
        }

        protected override void ClearState()
        {
            editable = CreateDefault<bool>();
            originalEditable = CreateDefault<bool>();
            // Both flags are reset before the base class clears its own state.
            base.ClearState();
        }
    }
}
