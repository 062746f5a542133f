/*
 * Captures, writes and restores the label-class settings of connected feature layers as a group
 * built on MapPropertyBase. The three Can methods admit a member only when the base rule passes
 * and it is a connected FeatureLayer with a nonzero geometry type. ReadValues copies a layer's
 * classes into nine working lists kept parallel by class position and publishes them as name-value
 * pairs, and ApplyValues fills the same lists from pairs. IsSupported pushes the working lists
 * onto a layer. Detach snapshots a layer into the original lists, and RestorePreviousState writes
 * that snapshot back, so Detach must run first. ClearState resets both sets of fields before
 * calling the base.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The state is two copies of the same per-class data: working lists filled by ReadValues or
    /// ApplyValues and pushed to a layer by IsSupported, and original lists filled by Detach and
    /// pushed back by RestorePreviousState.
    /// </summary>
    internal sealed class LabelingTool
    : MapPropertyBase
    {
        #region Public constants

        /// <summary>
        /// Name for standard group related to labeling.
        /// </summary>
        public new const string LabelingKey = "LABELING";

        #endregion Public constants

        #region Protected constants

        /// <summary>
        /// Declared with new, these hide base members of the same name, so code that reaches these
        /// names through MapPropertyBase gets the base values, not these.
        /// </summary>
        protected new const string GeometryTypeKey = "GEOMETRY_TYPE";
        protected new const string DisplayLabelsKey = "DISPLAY_LABELS";
        protected new const string LabelClassNameKey = "LABEL_CLASS_NAME";
        protected new const string MaplexLabelsKey = "MAPLEX_LABELS";
        protected new const string StandardLabelKey = "STANDARD_LABEL";
        protected new const string TextSymbolsKey = "TEXT_SYMBOLS";
        protected new const string ExpressionKey = "EXPRESSION";
        protected new const string ExpressionEngineKey = "EXPRESSION_ENGINE";
        protected new const string WhereClauseKey = "WHERE_CLAUSE";
        protected new const string MaximumScaleKey = "MAXIMUM_SCALE";
        protected new const string MinimumScaleKey = "MINIMUM_SCALE";

        #endregion Protected constants

        #region Private fields

        /// <summary>
        /// The working flag is set by ReadValues or ApplyValues and passed to aczx.efzi by
        /// IsSupported; originalDisplayLabels is the Detach snapshot that RestorePreviousState
        /// passes back.
        /// </summary>
        private bool displayLabels;
        private bool originalDisplayLabels;

        /// <summary>
        /// Each list is indexed by label class position, so entry i of every working list describes
        /// the same class, and the same holds for the original lists. The apply loops take their
        /// count from maplexLabels or originalLabelClassNames and index every other list with it,
        /// so a shorter list throws ArgumentOutOfRangeException and a null one throws
        /// NullReferenceException.
        /// </summary>
        private IReadOnlyList<String> labelClassNames;
        private IReadOnlyList<String> originalLabelClassNames;
        private IReadOnlyList<String> maplexLabels;
        private IReadOnlyList<String> originalMaplexLabels;
        private IReadOnlyList<String> standardLabels;
        private IReadOnlyList<String> originalStandardLabels;
        private IReadOnlyList<String> textSymbols;
        private IReadOnlyList<String> originalTextSymbols;
        private IReadOnlyList<String> expressions;
        private IReadOnlyList<String> originalExpressions;
        /// <summary>
        /// Engines are kept as Int32 values in the name-value pairs and cast back to
        /// LabelExpressionEngine when applied.
        /// </summary>
        private IReadOnlyList<Int32> expressionEngines;
        private IReadOnlyList<Int32> originalExpressionEngines;
        private IReadOnlyList<String> whereClauses;
        private IReadOnlyList<String> originalWhereClauses;
        private IReadOnlyList<Double> maximumScales;
        private IReadOnlyList<Double> originalMaximumScales;
        private IReadOnlyList<Double> minimumScales;
        private IReadOnlyList<Double> originalMinimumScales;
        /// <summary>
        /// Set from the layer by ReadValues and from the pairs by ApplyValues; ClearState resets it
        /// to esriGeometryNull.
        /// </summary>
        private esriGeometryType geometryType;

        #endregion Private fields

        #region Public constructors

        /// <summary>
        /// Create a labeling group.
        /// </summary>
        public LabelingTool()
            : base(StringResourceDecoder.Decrypt("", 60477))
        {
        }

        #endregion Public constructors

        #region Public properties

        /// <summary>
        /// Caption for the group.
        /// </summary>
        public override string Caption
        {
            get
            {
                return InstanceHolder0276.ewwz();
            }
        }

        #endregion Public properties

        #region Participation

        /// <summary>
        /// Returns <c>true</c> if the map member is considered as a valid instance
        /// of this group: a connected feature layer with a known geometry type.
        /// </summary>
        /// <param name="mapMember">The map member to test.</param>
        /// <returns>True if the map member is directly addressable by the group.</returns>
        public override bool CanHandle_ChangeSet(MapMember mapMember)
        {
            // The checks run in order: the base rule, then the FeatureLayer type, then the
            // connection, and only then the geometry lookup. Failing any one falls through to
            // false. CanSelect and CanDelete repeat the same chain, so a change here usually
            // belongs in all three.
            if (base.CanHandle_ChangeSet(mapMember))
            {
                if (mapMember is FeatureLayer layer && layer != null)
                {
                    if (layer.ConnectionStatus == ArcGIS.Desktop.Mapping.ConnectionStatus.Connected)
                    {
                        // The geometry type from FeatureGeometryInspector.dqyy is compared as an
                        // integer, so any value other than zero is accepted.
                        return (Int32)FeatureGeometryInspector.dqyy(layer) != 0;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns <c>true</c> if the map member is considered as a valid instance
        /// of this group: a connected feature layer with a known geometry type.
        /// </summary>
        /// <param name="mapMember">The map member to test.</param>
        /// <returns>True if the map member is directly addressable by the group.</returns>
        public override bool CanSelect(MapMember mapMember)
        {
            // The same chain as CanHandle_ChangeSet, run on top of base.CanSelect.
            if (base.CanSelect(mapMember))
            {
                if (mapMember is FeatureLayer layer && layer != null)
                {
                    if (layer.ConnectionStatus == ArcGIS.Desktop.Mapping.ConnectionStatus.Connected)
                    {
                        return (Int32)FeatureGeometryInspector.dqyy(layer) != 0;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns <c>true</c> if the map member is considered as a valid instance
        /// of this group: a connected feature layer with a known geometry type.
        /// </summary>
        /// <param name="mapMember">The map member to test.</param>
        /// <returns>True if the map member is directly addressable by the group.</returns>
        public override bool CanDelete(MapMember mapMember)
        {
            // The same chain again, run on top of base.CanDelete.
            if (base.CanDelete(mapMember))
            {
                if (mapMember is FeatureLayer layer && layer != null)
                {
                    if (layer.ConnectionStatus == ArcGIS.Desktop.Mapping.ConnectionStatus.Connected)
                    {
                        return (Int32)FeatureGeometryInspector.dqyy(layer) != 0;
                    }
                }
            }
            return false;
        }

        #endregion Participation

        #region Bulk management of group members

        /// <summary>
        /// Applies the label settings held by the group to the specified map member.
        /// </summary>
        /// <param name="mapMember">The map member to update.</param>
        protected override bool IsSupported(MapMember mapMember)
        {
            // A member that is not a FeatureLayer returns false and is left untouched.
            FeatureLayer layer = mapMember as FeatureLayer;
            if (layer == null)
            {
                return false;
            }
            // The display flag goes to the layer before any per-class step, so it is already set
            // if a later step throws.
            aczx.efzi(layer, displayLabels);
            // The count comes from maplexLabels, so every other working list must hold at least
            // that many entries. Position 0 reuses the layer's existing first class. For each
            // later position adbd.egbu is called with that class's name, and the next line then
            // indexes acyi.efwe(layer) at that position, so that call must leave an entry there.
            // Example: with two-entry lists, class 0 is updated in place and class 1 is reached
            // after adbd.egbu(layer, labelClassNames[1]).
            Int32 count = maplexLabels.Count;
            for (Int32 index = 0; index < count; index++)
            {
                if (index > 0)
                {
                    adbd.egbu(layer, labelClassNames[index]);
                }
                // The collection is read again on every pass, so an entry that appears after the
                // adbd.egbu call for this position is visible.
                LabelClass labelClass = acyi.efwe(layer)[index];
                acyj.efwg(labelClass, labelClassNames[index]);
                acyk.efwi(labelClass, expressions[index]);
                // Cast back from the Int32 stored by ReadValues or ApplyValues.
                InstanceHolder0316.ewxh(labelClass, (LabelExpressionEngine)expressionEngines[index]);
                aczk.efyi(labelClass, whereClauses[index]);
                InstanceHolder0326.ewxj(labelClass, maximumScales[index]);
                InstanceHolder0336.ewxl(labelClass, minimumScales[index]);
                // The stored strings are turned back into objects with a null second argument and
                // handed to the class setters. In ReadValues those strings came from
                // SingletonHolder349.eivq with serializationSettings; otherwise they came from the
                // name-value pairs.
                InstanceHolder0356.ewxp(labelClass, InstanceHolder0346.ewxn(standardLabels[index], null));
                InstanceHolder0376.ewxt(labelClass, InstanceHolder0366.ewxr(maplexLabels[index], null));
                acyn.efwo(labelClass, InstanceHolder0386.ewxv(textSymbols[index], null));
            }
            return true;
        }

        /// <summary>
        /// Captures the label settings of the map member and removes all but its first label class.
        /// </summary>
        /// <param name="mapMember">The map member whose label settings are captured.</param>
        protected override void Detach(MapMember mapMember)
        {
            // Members that are not FeatureLayers are ignored, and the original lists keep their
            // previous contents.
            FeatureLayer layer = mapMember as FeatureLayer;
            if (layer == null)
            {
                return;
            }
            // The display flag is captured before any class is processed.
            originalDisplayLabels = InstanceHolder0396.ewxx(layer);
            List<string> names = new List<string>();
            List<string> maplex = new List<string>();
            List<string> standard = new List<string>();
            List<string> symbols = new List<string>();
            List<string> expressionList = new List<string>();
            List<int> engines = new List<int>();
            List<string> clauses = new List<string>();
            List<double> maximums = new List<double>();
            List<double> minimums = new List<double>();
            // ToArray takes a snapshot, so the InstanceHolder0476.ewyn calls inside the loop
            // cannot disturb the iteration even if they change the layer's collection.
            LabelClass[] labelClasses = acyi.efwe(layer).ToArray();
            for (Int32 index = 0; index < labelClasses.Length; index++)
            {
                LabelClass labelClass = labelClasses[index];
                // Each class adds one entry to every list in the same pass, which keeps the lists
                // aligned by position.
                names.Add(LabelNameResolver.egbs(labelClass));
                maplex.Add(SingletonHolder349.eivq(InstanceHolder0406.ewxz(labelClass), serializationSettings));
                standard.Add(SingletonHolder349.eivq(InstanceHolder0416.ewyb(labelClass), serializationSettings));
                symbols.Add(SingletonHolder349.eivq(InstanceHolder0426.ewyd(labelClass), serializationSettings));
                expressionList.Add(InstanceHolder0436.ewyf(labelClass));
                engines.Add((int)InstanceHolder0446.ewyh(labelClass));
                clauses.Add(aczi.efye(labelClass));
                maximums.Add(InstanceHolder0456.ewyj(labelClass));
                minimums.Add(InstanceHolder0466.ewyl(labelClass));
                // The first class is never passed to ewyn; each later class is passed only after
                // its settings are captured. Example: classes A, B and C give three-entry lists
                // and ewyn calls for B and C only.
                if (index > 0)
                {
                    InstanceHolder0476.ewyn(layer, LabelNameResolver.egbs(labelClass));
                }
            }
            // The original lists are replaced as a whole only after the loop. If the loop throws,
            // the previous snapshot stays in place, although ewyn may already have run for earlier
            // classes.
            originalLabelClassNames = names;
            originalMaplexLabels = maplex;
            originalStandardLabels = standard;
            originalTextSymbols = symbols;
            originalExpressions = expressionList;
            originalExpressionEngines = engines;
            originalWhereClauses = clauses;
            originalMaximumScales = maximums;
            originalMinimumScales = minimums;
        }

        /// <summary>
        /// Restores the label settings captured from the map member.
        /// </summary>
        /// <param name="mapMember">The map member to restore.</param>
        protected override void RestorePreviousState(MapMember mapMember)
        {
            FeatureLayer layer = mapMember as FeatureLayer;
            if (layer == null)
            {
                return;
            }
            // The captured display flag is written back before the classes are rebuilt.
            aczx.efzi(layer, originalDisplayLabels);
            // The loop stops one short of the end, so ewyn is called for every class except the
            // last. Example: if the layer now holds only class A, Length is 1 and no call is made.
            LabelClass[] labelClasses = acyi.efwe(layer).ToArray();
            for (Int32 index = 0; index < labelClasses.Length - 1; index++)
            {
                InstanceHolder0476.ewyn(layer, LabelNameResolver.egbs(labelClasses[index]));
            }
            // This rebuilds the layer from the snapshot in the same way IsSupported works from the
            // working lists. Continuing the A, B, C example, A is written at position 0, and B and
            // C are reached through adbd.egbu at positions 1 and 2. If Detach has not run, Count
            // is read from the field default or from whatever ClearState assigned.
            Int32 count = originalLabelClassNames.Count;
            for (Int32 position = 0; position < count; position++)
            {
                if (position > 0)
                {
                    adbd.egbu(layer, originalLabelClassNames[position]);
                }
                LabelClass labelClass = acyi.efwe(layer)[position];
                acyj.efwg(labelClass, originalLabelClassNames[position]);
                acyk.efwi(labelClass, originalExpressions[position]);
                InstanceHolder0316.ewxh(labelClass, (LabelExpressionEngine)originalExpressionEngines[position]);
                aczk.efyi(labelClass, originalWhereClauses[position]);
                InstanceHolder0326.ewxj(labelClass, originalMaximumScales[position]);
                InstanceHolder0336.ewxl(labelClass, originalMinimumScales[position]);
                InstanceHolder0356.ewxp(labelClass, InstanceHolder0346.ewxn(originalStandardLabels[position], null));
                InstanceHolder0376.ewxt(labelClass, InstanceHolder0366.ewxr(originalMaplexLabels[position], null));
                acyn.efwo(labelClass, InstanceHolder0386.ewxv(originalTextSymbols[position], null));
            }
        }
        #endregion Bulk management of group members

        #region Bulk access to group members

        /// <summary>
        /// Reads the label settings of the map member into name-value pairs.
        /// </summary>
        /// <param name="mapMember">The map member from which group composition is determined.</param>
        /// <param name="values">States of the group, as a collection of name-value pairs.</param>
        protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> values)
        {
            // A member that is not a FeatureLayer returns false and adds nothing to values.
            FeatureLayer layer = mapMember as FeatureLayer;
            if (layer == null)
            {
                return false;
            }
            // The geometry type and display flag are stored, both in fields and in values, before
            // the label-class check, so a layer with no classes returns false with those two pairs
            // already added.
            geometryType = FeatureGeometryInspector.dqyy(layer);
            DictionaryWriter.ewsn(values, StringResourceDecoder.Decrypt("", 60243), (int)geometryType);
            displayLabels = InstanceHolder0396.ewxx(layer);
            DictionaryWriter.ewsn(values, StringResourceDecoder.Decrypt("", 60702), displayLabels);
            ReadOnlyObservableCollection<LabelClass> labelClasses = acyi.efwe(layer);
            // A null or empty class collection returns false and leaves the working lists
            // unchanged.
            if (labelClasses == null || labelClasses.Count == 0)
            {
                return false;
            }
            List<string> names = new List<string>();
            List<string> maplex = new List<string>();
            List<string> standard = new List<string>();
            List<string> symbols = new List<string>();
            List<string> expressionList = new List<string>();
            List<int> engines = new List<int>();
            List<string> clauses = new List<string>();
            List<double> maximums = new List<double>();
            List<double> minimums = new List<double>();
            // Nothing in this loop changes the layer, so the live collection is enumerated
            // directly without a snapshot.
            foreach (LabelClass labelClass in labelClasses)
            {
                names.Add(LabelNameResolver.egbs(labelClass));
                maplex.Add(SingletonHolder349.eivq(InstanceHolder0406.ewxz(labelClass), serializationSettings));
                standard.Add(SingletonHolder349.eivq(InstanceHolder0416.ewyb(labelClass), serializationSettings));
                symbols.Add(SingletonHolder349.eivq(InstanceHolder0426.ewyd(labelClass), serializationSettings));
                expressionList.Add(InstanceHolder0436.ewyf(labelClass));
                engines.Add((int)InstanceHolder0446.ewyh(labelClass));
                clauses.Add(aczi.efye(labelClass));
                maximums.Add(InstanceHolder0456.ewyj(labelClass));
                minimums.Add(InstanceHolder0466.ewyl(labelClass));
            }
            // The working lists are assigned only after every class is read, and the same list
            // instances are then written to values.
            labelClassNames = names;
            maplexLabels = maplex;
            standardLabels = standard;
            textSymbols = symbols;
            expressions = expressionList;
            expressionEngines = engines;
            whereClauses = clauses;
            maximumScales = maximums;
            minimumScales = minimums;
            // The keys come from StringResourceDecoder.Decrypt. ApplyValues reads with its own
            // Decrypt calls, so both sides must produce matching keys for a round trip.
            DictionaryWriter.ewsn(values, StringResourceDecoder.Decrypt("", 61771), labelClassNames);
            DictionaryWriter.ewsn(values, StringResourceDecoder.Decrypt("", 57772), maplexLabels);
            DictionaryWriter.ewsn(values, StringResourceDecoder.Decrypt("", 59992), standardLabels);
            DictionaryWriter.ewsn(values, StringResourceDecoder.Decrypt("", 58005), textSymbols);
            DictionaryWriter.ewsn(values, StringResourceDecoder.Decrypt("", 57829), expressions);
            DictionaryWriter.ewsn(values, StringResourceDecoder.Decrypt("", 63326), expressionEngines);
            DictionaryWriter.ewsn(values, StringResourceDecoder.Decrypt("", 63322), whereClauses);
            DictionaryWriter.ewsn(values, StringResourceDecoder.Decrypt("", 57410), maximumScales);
            DictionaryWriter.ewsn(values, StringResourceDecoder.Decrypt("", 57889), minimumScales);
            return true;
        }

        /// <summary>
        /// Loads the label settings from persisted name-value pairs.
        /// </summary>
        /// <param name="values">Data to add to the group, on the basis of being compatible.</param>
        protected override bool ApplyValues(IReadOnlyDictionary<string, object> values)
        {
            Boolean result = default;
            try
            {
                // InstanceHolder0516.ewyv receives the enum type and the stored value, and its
                // result is cast to esriGeometryType.
                geometryType = (esriGeometryType)InstanceHolder0516.ewyv(typeof(esriGeometryType), DictionaryReader.ewsp(values, StringResourceDecoder.Decrypt("", 61732)));
                // The as operator yields null when a stored value is not a List of exactly that
                // element type, so a mismatch leaves the field null here without throwing.
                labelClassNames = DictionaryReader.ewsp(values, StringResourceDecoder.Decrypt("", 62702)) as List<string>;
                maplexLabels = DictionaryReader.ewsp(values, StringResourceDecoder.Decrypt("", 61489)) as List<string>;
                standardLabels = DictionaryReader.ewsp(values, StringResourceDecoder.Decrypt("", 60488)) as List<string>;
                textSymbols = DictionaryReader.ewsp(values, StringResourceDecoder.Decrypt("", 60614)) as List<string>;
                expressions = DictionaryReader.ewsp(values, StringResourceDecoder.Decrypt("", 59811)) as List<string>;
                expressionEngines = DictionaryReader.ewsp(values, StringResourceDecoder.Decrypt("", 58223)) as List<int>;
                whereClauses = DictionaryReader.ewsp(values, StringResourceDecoder.Decrypt("", 58737)) as List<string>;
                maximumScales = DictionaryReader.ewsp(values, StringResourceDecoder.Decrypt("", 58338)) as List<double>;
                minimumScales = DictionaryReader.ewsp(values, StringResourceDecoder.Decrypt("", 60027)) as List<double>;
                // The unboxing cast throws if the stored value is null or not a bool. That
                // exception is caught below, and fields assigned before the throw keep their new
                // values.
                displayLabels = (bool)DictionaryReader.ewsp(values, StringResourceDecoder.Decrypt("", 59683));
                result = true;
            }
            catch (System.Exception ex)
            {
                // Any exception is logged with a decoded message and reported as false.
                SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("", 59949));
                return false;
            }
            return result;
        }

        /// <summary>
        /// Clears any custom member settings managed by the group.
        /// </summary>
        protected override void ClearState()
        {
            // Working and original fields are reset first, and base.ClearState runs last, after
            // this class's state is cleared.
            geometryType = esriGeometryType.esriGeometryNull;
            displayLabels = MapPropertyBase.CreateDefault<bool>();
            originalDisplayLabels = MapPropertyBase.CreateDefault<bool>();
            maplexLabels = MapPropertyBase.CreateDefault<IReadOnlyList<string>>();
            originalMaplexLabels = MapPropertyBase.CreateDefault<IReadOnlyList<string>>();
            standardLabels = MapPropertyBase.CreateDefault<IReadOnlyList<string>>();
            originalStandardLabels = MapPropertyBase.CreateDefault<IReadOnlyList<string>>();
            textSymbols = MapPropertyBase.CreateDefault<IReadOnlyList<string>>();
            originalTextSymbols = MapPropertyBase.CreateDefault<IReadOnlyList<string>>();
            expressions = MapPropertyBase.CreateDefault<IReadOnlyList<string>>();
            originalExpressions = MapPropertyBase.CreateDefault<IReadOnlyList<string>>();
            expressionEngines = MapPropertyBase.CreateDefault<IReadOnlyList<int>>();
            originalExpressionEngines = MapPropertyBase.CreateDefault<IReadOnlyList<int>>();
            whereClauses = MapPropertyBase.CreateDefault<IReadOnlyList<string>>();
            originalWhereClauses = MapPropertyBase.CreateDefault<IReadOnlyList<string>>();
            maximumScales = MapPropertyBase.CreateDefault<IReadOnlyList<double>>();
            originalMaximumScales = MapPropertyBase.CreateDefault<IReadOnlyList<double>>();
            minimumScales = MapPropertyBase.CreateDefault<IReadOnlyList<double>>();
            originalMinimumScales = MapPropertyBase.CreateDefault<IReadOnlyList<double>>();
            base.ClearState();
        }

        #endregion Bulk access to group members
    }
}
