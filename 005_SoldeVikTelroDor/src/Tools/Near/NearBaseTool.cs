using System.Collections.Generic;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.Near
{
    internal abstract class NearBaseTool : ToolBase
    {
        #region Properties

        protected const string NearToolName = "Near";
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

        internal static readonly Dictionary<NearParameter, StatisticsFieldSettings> ParametersProperties = new()
        {
            {
                NearParameter.NearDistance, new()
                {
                    FieldName = "", FieldType = FieldType.Double,
                    PropertyOn = StatisticsPropertyType.DistanceSelected,
                    PropertyChange = StatisticsPropertyType.DistanceFieldNameChanged
                }
            },
            {
                NearParameter.DistanceAlong, new()
                {
                    FieldName = "", FieldType = FieldType.Double,
                    PropertyOn = StatisticsPropertyType.DistanceAlongSelected,
                    PropertyChange = StatisticsPropertyType.DistanceAlongFieldNameChanged
                }
            },
            {
                NearParameter.NearId, new()
                {
                    FieldName = "", FieldType = FieldType.Integer,
                    PropertyOn = StatisticsPropertyType.NearIdSelected,
                    PropertyChange = StatisticsPropertyType.NearIdFieldNameChanged
                }
            },
            {
                NearParameter.DatasetPath, new()
                {
                    FieldName = "", FieldType = FieldType.String,
                    PropertyOn = StatisticsPropertyType.DatasetPathSelected,
                    PropertyChange = StatisticsPropertyType.DatasetPathFieldNameChanged
                }
            },
            {
                NearParameter.PointX, new()
                {
                    FieldName = "", FieldType = FieldType.Double,
                    PropertyOn = StatisticsPropertyType.PointXSelected,
                    PropertyChange = StatisticsPropertyType.PointXFieldNameChanged
                }
            },
            {
                NearParameter.PointY, new()
                {
                    FieldName = "", FieldType = FieldType.Double,
                    PropertyOn = StatisticsPropertyType.PointYSelected,
                    PropertyChange = StatisticsPropertyType.PointYFieldNameChanged
                }
            },
            {
                NearParameter.Angle, new()
                {
                    FieldName = "", FieldType = FieldType.Double,
                    PropertyOn = StatisticsPropertyType.AngleSelected,
                    PropertyChange = StatisticsPropertyType.AngleFieldNameChanged
                }
            },
            {
                NearParameter.LineSide, new()
                {
                    FieldName = "", FieldType = FieldType.SmallInteger,
                    PropertyOn = StatisticsPropertyType.LineSideSelected,
                    PropertyChange = StatisticsPropertyType.LineSideFieldNameChanged
                }
            },
            {
                NearParameter.InputId, new()
                {
                    FieldName = "", FieldType = FieldType.Integer,
                    PropertyOn = StatisticsPropertyType.InputIdSelected,
                    PropertyChange = StatisticsPropertyType.InputIdFieldNameChanged
                }
            },
            {
                NearParameter.InputX, new()
                {
                    FieldName = "", FieldType = FieldType.Double,
                    PropertyOn = StatisticsPropertyType.InputXSelected,
                    PropertyChange = StatisticsPropertyType.InputXFieldNameChanged
                }
            },
            {
                NearParameter.InputY, new()
                {
                    FieldName = "", FieldType = FieldType.Double,
                    PropertyOn = StatisticsPropertyType.InputYSelected,
                    PropertyChange = StatisticsPropertyType.InputYFieldNameChanged
                }
            }
        };

        public IParameterCollection UIToolParameters { get; set; }

        #endregion


        #region Tool parameters

        public Task<IMessageLog> ValidateParameter(
            IMessageLog result, IParameter param)
        {
            return ParameterValidator2.Validate(this, result, param);
        }

        protected static bool GetAddParameter(
            NearParameter parameter, IReadOnlyDictionary<NearParameter, string> selectedParameters)
        {
            return selectedParameters.ContainsKey(parameter) && !string.IsNullOrEmpty(selectedParameters[parameter]);
        }

        protected static string GetParameterFieldName(
            NearParameter parameter, IReadOnlyDictionary<NearParameter, string> selectedParameters)
        {
            if (!selectedParameters.ContainsKey(parameter))
            {
                return string.Empty;
            }

            return selectedParameters[parameter];
        }

        #endregion
    }
}
