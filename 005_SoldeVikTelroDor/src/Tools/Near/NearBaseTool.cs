/*
 * Holds shared defaults and helpers for Near tools: default output field names, a table of
 * per-parameter field settings, and lookups over a map from NearParameter to the field name chosen
 * for it. The lookup helpers treat a parameter as requested only when its map entry holds a
 * non-empty name. Parameter validation is passed through to ValidateParameterInternal.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.Near
{
    /// <summary>
    /// Abstract, so only derived Near tools are created; they share the static table and helpers
    /// below.
    /// </summary>
    internal abstract class NearBaseTool : ToolBase
    {
        #region Properties

        protected const string NearToolName = "Near";
        /// <summary>
        /// Public so other code can read the default output column names; the settings table below
        /// does not refer to these constants.
        /// </summary>
        public const string NearDistanceDefaultFieldName = "NearDist";
        public const string DistanceAlongDefaultFieldName = "DistAlong";
        public const string NearIdDefaultFieldName = "NearID";
        public const string DatasetPathDefaultFieldName = "NearFCPath";
        public const string PointXDefaultFieldName = "NearX";
        public const string PointYDefaultFieldName = "NearY";
        public const string AngleDefaultFieldName = "NearAngle";
        public const string LineSideDefaultFieldName = "LineSide";
        public const string InputIdDefaultFieldName = "InputID";
        public const string InputXDefaultFieldName = "InputX";
        public const string InputYDefaultFieldName = "InputY";

        /// <summary>
        /// Holds one entry for each of the eleven parameters listed. FieldType sets the output
        /// column type: Double for distances, coordinates and angle, Integer for the two IDs,
        /// String for the dataset path and SmallInteger for line side. Each entry pairs a
        /// "selected" statistics type with a "field name changed" one. Being static readonly, one
        /// dictionary is shared by every instance; the reference cannot be replaced, but its
        /// entries can still be changed.
        /// </summary>
        internal static readonly Dictionary<NearParameter, StatisticsFieldSettings> ParametersProperties = new()
        {
            {
                NearParameter.DISTANCE, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.DistanceSelected,
                    SecondStatisticsType = StatisticsPropertyType.DistanceFieldNameChanged
                }
            },
            {
                NearParameter.DISTANCE_ALONG, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.DistanceAlongSelected,
                    SecondStatisticsType = StatisticsPropertyType.DistanceAlongFieldNameChanged
                }
            },
            {
                NearParameter.FID, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Integer,
                    FirstStatisticsType = StatisticsPropertyType.NearIdSelected,
                    SecondStatisticsType = StatisticsPropertyType.NearIdFieldNameChanged
                }
            },
            {
                NearParameter.DATASET_PATH, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.String,
                    FirstStatisticsType = StatisticsPropertyType.DatasetPathSelected,
                    SecondStatisticsType = StatisticsPropertyType.DatasetPathFieldNameChanged
                }
            },
            {
                NearParameter.POINT_X, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.PointXSelected,
                    SecondStatisticsType = StatisticsPropertyType.PointXFieldNameChanged
                }
            },
            {
                NearParameter.POINT_Y, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.PointYSelected,
                    SecondStatisticsType = StatisticsPropertyType.PointYFieldNameChanged
                }
            },
            {
                NearParameter.ANGLE, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.AngleSelected,
                    SecondStatisticsType = StatisticsPropertyType.AngleFieldNameChanged
                }
            },
            {
                NearParameter.LINE_SIDE, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.SmallInteger,
                    FirstStatisticsType = StatisticsPropertyType.LineSideSelected,
                    SecondStatisticsType = StatisticsPropertyType.LineSideFieldNameChanged
                }
            },
            {
                NearParameter.INPUT_ID, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Integer,
                    FirstStatisticsType = StatisticsPropertyType.InputIdSelected,
                    SecondStatisticsType = StatisticsPropertyType.InputIdFieldNameChanged
                }
            },
            {
                NearParameter.INPUT_X, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.InputXSelected,
                    SecondStatisticsType = StatisticsPropertyType.InputXFieldNameChanged
                }
            },
            {
                NearParameter.INPUT_Y, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.InputYSelected,
                    SecondStatisticsType = StatisticsPropertyType.InputYFieldNameChanged
                }
            }
        };

        /// <summary>
        /// Settable from outside, so it may be unset until a caller assigns it.
        /// </summary>
        public IParameterCollection UIToolParameters { get; set; }

        #endregion


        #region Tool parameters

        public Task<IMessageLog> ValidateParameter(
            IMessageLog result, IParameter param)
        {
            // Returns the task from ValidateParameterInternal unchanged, with no extra checks
            // here.
            return ValidateParameterInternal(result, param);
        }

        /// <summary>
        /// Returns true only when the key is present and its name is neither null nor empty. For
        /// example, with {DISTANCE: "Dist", ANGLE: ""}, DISTANCE gives true, ANGLE gives false and
        /// an absent FID gives false. A null dictionary throws at ContainsKey.
        /// </summary>
        protected static bool GetAddParameter(
            NearParameter parameter, IReadOnlyDictionary<NearParameter, string> selectedParameters)
        {
            // Short-circuit order matters: the indexer runs only after ContainsKey succeeds, so a
            // missing key never throws KeyNotFoundException.
            return selectedParameters.ContainsKey(parameter) && !string.IsNullOrEmpty(selectedParameters[parameter]);
        }

        /// <summary>
        /// Returns the stored name, or an empty string when the key is missing. Unlike
        /// GetAddParameter, a key that maps to null returns null here, so callers wanting a
        /// non-null name should check GetAddParameter first.
        /// </summary>
        protected static string GetParameterFieldName(
            NearParameter parameter, IReadOnlyDictionary<NearParameter, string> selectedParameters)
        {
            // Checking ContainsKey first avoids the indexer's KeyNotFoundException for a parameter
            // that was never selected.
            if (!selectedParameters.ContainsKey(parameter))
            {
                return string.Empty;
            }

            return selectedParameters[parameter];
        }

        #endregion
    }
}
