using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Tools.SymbolRotation
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class SymbolRotationTool : ToolBase
    {
        [CustomizableProperty(typeof(RotationStyle), 0, IsHidden = true)]
        public RotationStyle RotationStyle { get; set; }

        [CustomizableProperty("Angle", IsHidden = true)]
        public string AngleFieldName { get; set; }

        [CustomizableProperty(0, IsHidden = true)]
        public double AngleCorretion { get; set; }

        [CustomizableProperty(null, IsHidden = true)]
        public BufferConfig Buffer { get; set; }


        #region Parameters

        public override IParameterCollection ConstructParameters()
        {
            //input points
            var inputParameter = new SourceItemList(Name, ParameterNames.InputFeatures, new DatasetOptions
            {
                DatasetType = XtDatasetType.FeatureClass,
                GeometryTypes = new[] { GeometryType.Point }
            }, ParameterType.Required, false);

            //baseline features
            var baselineParameter = new SourceItemList(Name, ParameterNames.BaselineFeatures, new DatasetOptions
            {
                DatasetType = XtDatasetType.FeatureClass,
                GeometryTypes = new[] { GeometryType.Polyline, GeometryType.Polygon }
            }, ParameterType.Required, false);

            //angle field
            var angleFieldParameter = new FieldParameter(Name, ParameterNames.AngleField, ParameterType.Required, ParameterDirection.Input);
            angleFieldParameter.Value = "Angle";
            angleFieldParameter.FieldType = FieldType.Double;
            angleFieldParameter.AddHostParameter(inputParameter);

            //rotation style
            var rotationStyleParameter = new EnumValueParameter<RotationStyle>(Name, ParameterNames.RotationStyle, ParameterType.Required, ParameterDirection.Input, null);
            rotationStyleParameter.Value = RotationStyle.GEOGRAPHIC;

            //buffer
            var bufferParameter = new LinearUnitParameter(Name, ParameterNames.Buffer, ParameterType.Optional, ParameterDirection.Input);
            bufferParameter.Minimum = 0;
            bufferParameter.AddHostParameter(inputParameter);
            bufferParameter.AddUpdateHandler(UpdateUnits);

            //angle correction
            var angleCorrectionParameter = new DoubleValueParameter(Name, ParameterNames.AngleCorrection, ParameterType.Optional, ParameterDirection.Input);
            angleCorrectionParameter.Value = 0;
            angleCorrectionParameter.Minimum = -360;
            angleCorrectionParameter.Maximum = 360;


            return new NamedItemCollection
            {
                inputParameter,
                baselineParameter,
                angleFieldParameter,
                rotationStyleParameter,
                bufferParameter,
                angleCorrectionParameter
            };
        }

        private Task UpdateUnits()
        {
            var pointSR = ((SourceItemList)Parameters[ParameterNames.InputFeatures]).GetSpatialReference();
            var toolSR = pointSR;

            ((LinearUnitParameter)Parameters[ParameterNames.Buffer]).ApplySpatialReference(toolSR);

            return Task.CompletedTask;
        }

        protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case ParameterNames.InputFeatures:
                    if (((IDataSourceCollection2)param).IsEmpty2)
                        result.AddError("Input point layer is not valid");
                    break;
                case ParameterNames.Buffer:
                    ValidateBuffer(result, (LinearUnitParameter)param);
                    break;
                case ParameterNames.AngleField:
                    ValidateAngleField(result, (FieldParameter)param, (IDataSourceCollection2)Parameters[ParameterNames.InputFeatures]);
                    break;
                case ParameterNames.AngleCorrection:
                    ValidateAngleCorrection(result, (DoubleValueParameter)param);
                    break;
                default:
                    break;
            }

            return Task.FromResult(result);
        }

        private static void ValidateBuffer(IMessageLog result, LinearUnitParameter bufferParameter)
        {
            if (bufferParameter == null)
                return;
            if (!bufferParameter.Enabled)
                return;
            if (!bufferParameter.IsVisible ||
                !bufferParameter.IsVisible)
                return;

            if (!bufferParameter.Value.HasValue)
                return;

            if (bufferParameter.Value.Value < 0)
            {
                result.AddError($"Buffer must be a positive value");
                return;
            }

            var baselineMaxBuffer = bufferParameter.Maximum;
            if (bufferParameter.Value.Value > baselineMaxBuffer)
            {
                result.AddError("Buffer size exceeds the maximum allowed value");
            }
        }

        private static void ValidateAngleCorrection(IMessageLog result, DoubleValueParameter angleCorrectionParameter)
        {
            if (angleCorrectionParameter == null)
                return;
            if (!angleCorrectionParameter.IsVisible ||
                !angleCorrectionParameter.IsVisible)
                return;

            var angleCorrectionValue = angleCorrectionParameter.Value;
            if (!angleCorrectionValue.HasValue)
                return;

            if (angleCorrectionValue.Value == 0)
                return;

            if (Math.Abs(angleCorrectionValue.Value) > 360)
            {
                result.AddError($"Angle correction must be within {360} degrees");
            }
        }


        #endregion

        public override void LoadParametersState()
        {
            base.LoadParametersState();

            ((EnumValueParameter<RotationStyle>)Parameters[ParameterNames.RotationStyle]).Value = RotationStyle;
            ((FieldParameter)Parameters[ParameterNames.AngleField]).Value = AngleFieldName;
            ((DoubleValueParameter)Parameters[ParameterNames.AngleCorrection]).Value = AngleCorretion;
        }

        public override void SaveParametersState()
        {
            base.SaveParametersState();

            var rotationStyleParameter = (EnumValueParameter<RotationStyle>)Parameters[ParameterNames.RotationStyle];
            RotationStyle = rotationStyleParameter.Value;

            if (Buffer == null)
                Buffer = new BufferConfig();

            var angleFieldParameter = (FieldParameter)Parameters[ParameterNames.AngleField];
            AngleFieldName = angleFieldParameter.Value;

            var angleCorrectionParameter = (DoubleValueParameter)Parameters[ParameterNames.AngleCorrection];
            AngleCorretion = angleCorrectionParameter.Value.GetValueOrDefault(0);
        }

        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            //input points
            var inputParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
            var inputSource = inputParameter.FirstEntry;
            var inputSelectionOnly = inputParameter.UseSelection && await inputParameter.HasSelection.GetValueAsync();

            //baseline features
            var baselineParameter = (SourceItemList)parameters[ParameterNames.BaselineFeatures];
            var baselineSource = baselineParameter.FirstEntry;
            var baselineSelectionOnly = baselineParameter.UseSelection && await baselineParameter.HasSelection.GetValueAsync();

            var angleFieldName = ((FieldParameter)parameters[ParameterNames.AngleField]).Value;
            var rotationStyle = ((EnumValueParameter<RotationStyle>)parameters[ParameterNames.RotationStyle]).Value;

            //buffer is converted to the units of the point layer
            var inputSR = inputParameter.GetSpatialReference();
            var bufferParameter = (LinearUnitParameter)parameters[ParameterNames.Buffer];
            var buffer = bufferParameter.Value.HasValue
                ? LinearUnitConverter.ToSpatialReferenceUnits(bufferParameter.Value.Value, bufferParameter.SelectedUnits, inputSR)
                : bufferParameter.Value;

            var angleCorrection = ((DoubleValueParameter)parameters[ParameterNames.AngleCorrection]).Value.GetValueOrDefault();

            var inputFeatures = inputSource.ToFeatureSource();

            //calculate angles
            var addFieldParameters = new AddFieldParameters
            {
                FeatureSource = inputFeatures,
                UseSelection = inputSelectionOnly,
                Source = baselineSource.ToFeatureSource(),
                IsEnabled = baselineSelectionOnly,
                FieldName = angleFieldName,
                Tolerance = buffer,
                Offset = angleCorrection,
                Rotation = rotationStyle
            };
            await new AddFieldCommand(addFieldParameters).ExecuteAsync(trackCancel);

            //apply rotation to the layer of the input points
            var outputFeatureLayer = await inputFeatures.CreateLayerAsync();
            if (outputFeatureLayer != null)
            {
                await QueuedTask.Run(() => ApplyRotationStyle(outputFeatureLayer, rotationStyle, angleFieldName));
            }
        }

        private void ApplyRotationStyle(
            FeatureLayer featureLayer,
            RotationStyle rotationStyle,
            string rotationField)
        {
            try
            {
                var renderer = featureLayer.GetRenderer() as CIMSimpleRenderer;
                if (renderer == null)
                {
                    Logger.Warning("Symbol rotation requires a single symbol renderer");
                    return;
                }
                //get visual variables
                var vvs = renderer?.VisualVariables ?? [];
                var list = vvs?.ToList() ?? [];
                //find the rotation VV
                var rotVV = list.OfType<CIMRotationVisualVariable>().FirstOrDefault();
                //VV doesn't exist
                //add a new visual variable to the visual variable list
                if (rotVV == null)
                {
                    rotVV = new CIMRotationVisualVariable()
                    {
                        VisualVariableInfoX = new CIMVisualVariableInfo(),
                        VisualVariableInfoY = new CIMVisualVariableInfo(),
                        VisualVariableInfoZ = new CIMVisualVariableInfo(),
                    };
                    list.Add(rotVV);
                }

                rotVV.RotationType =
                    rotationStyle == RotationStyle.GEOGRAPHIC
                    ? SymbolRotationType.Geographic
                    : SymbolRotationType.Arithmetic;

                //enable visible rotation
                rotVV.VisualVariableInfoX.VisualVariableInfoType =
                    VisualVariableInfoType.Expression;

                //create expression
                rotVV.VisualVariableInfoX.Expression = $"Mod(90 - ${rotationField} + 360, 360)";

                //assign visual variables
                renderer.VisualVariables = [.. list];

                //apply changes to the layer
                featureLayer.SetRenderer(renderer);

                Logger.Info("Symbol rotation has been applied to the layer");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to apply symbol rotation");
            }
        }

        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string BaselineFeatures = "in_baseline";
            public const string OutputFeatures = "out_feature_class";
            public const string RotationStyle = "rotation_style";
            public const string Buffer = "buffer";
            public const string AngleField = "angle_field_name";
            public const string AngleCorrection = "angle_correction";
        }
    }
}
