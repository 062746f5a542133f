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
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.DistanceSelected,
                    SecondStatisticsType = StatisticsPropertyType.DistanceFieldNameChanged
                }
            },
            {
                NearParameter.DistanceAlong, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.DistanceAlongSelected,
                    SecondStatisticsType = StatisticsPropertyType.DistanceAlongFieldNameChanged
                }
            },
            {
                NearParameter.NearId, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Integer,
                    FirstStatisticsType = StatisticsPropertyType.NearIdSelected,
                    SecondStatisticsType = StatisticsPropertyType.NearIdFieldNameChanged
                }
            },
            {
                NearParameter.DatasetPath, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.String,
                    FirstStatisticsType = StatisticsPropertyType.DatasetPathSelected,
                    SecondStatisticsType = StatisticsPropertyType.DatasetPathFieldNameChanged
                }
            },
            {
                NearParameter.PointX, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.PointXSelected,
                    SecondStatisticsType = StatisticsPropertyType.PointXFieldNameChanged
                }
            },
            {
                NearParameter.PointY, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.PointYSelected,
                    SecondStatisticsType = StatisticsPropertyType.PointYFieldNameChanged
                }
            },
            {
                NearParameter.Angle, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.AngleSelected,
                    SecondStatisticsType = StatisticsPropertyType.AngleFieldNameChanged
                }
            },
            {
                NearParameter.LineSide, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.SmallInteger,
                    FirstStatisticsType = StatisticsPropertyType.LineSideSelected,
                    SecondStatisticsType = StatisticsPropertyType.LineSideFieldNameChanged
                }
            },
            {
                NearParameter.InputId, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Integer,
                    FirstStatisticsType = StatisticsPropertyType.InputIdSelected,
                    SecondStatisticsType = StatisticsPropertyType.InputIdFieldNameChanged
                }
            },
            {
                NearParameter.InputX, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.InputXSelected,
                    SecondStatisticsType = StatisticsPropertyType.InputXFieldNameChanged
                }
            },
            {
                NearParameter.InputY, new()
                {
                    DefaultFieldName = "", FieldType = FieldType.Double,
                    FirstStatisticsType = StatisticsPropertyType.InputYSelected,
                    SecondStatisticsType = StatisticsPropertyType.InputYFieldNameChanged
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
