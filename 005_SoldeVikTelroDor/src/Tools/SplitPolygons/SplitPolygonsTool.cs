using System;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.SplitPolygons
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class SplitPolygonsTool : ToolBase
    {
        [CustomizableProperty(typeof(BufferType), 0)]
        public BufferType BufferType { get; set; }

        [CustomizableProperty(null)]
        public BufferValueConfig Buffer { get; set; }

        [CustomizableProperty(null)]
        public IdField IdField { get; set; }

        public sealed class BufferValueConfig
        {
            [CustomizableProperty(0d)]
            public double Value { get; set; }

            [CustomizableProperty(typeof(Units), 9)]
            public Units Units { get; set; }
        }

        public override IParameterCollection ConstructParameters()
        {
            var inputFilter = DatasetFilterFactory.Create();
            DatasetTypeAssigner.SetDatasetType(inputFilter, XtDatasetType.FeatureClass);
            SelfHolder0153.SetGeometryTypes(inputFilter, new[] { GeometryType.Polygon });
            var inputFeaturesParameter = FeatureClassParameterFactory.Create(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decode("", 58013), inputFilter, ParameterType.Required, false);

            var outputFeaturesParameter = SelfHolder0173.CreateOutputFeatureClass(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decode("", 57752), ParameterType.Required);
            SelfHolder0183.SetGeometryType(outputFeaturesParameter, GeometryType.Polygon);
            ParameterValueSetter.AddHostParameter(outputFeaturesParameter, inputFeaturesParameter);
            ParameterCallbackRegistrar.Register(outputFeaturesParameter, UpdateOutputFeatureClass);

            var divideFilter = DatasetFilterFactory.Create();
            DatasetTypeAssigner.SetDatasetType(divideFilter, XtDatasetType.FeatureClass);
            SelfHolder0153.SetGeometryTypes(divideFilter, new[] { GeometryType.Polyline, GeometryType.Polygon });
            var divideFeaturesParameter = FeatureClassParameterFactory.Create(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decode("", 58104), divideFilter, ParameterType.Required, false);
            ParameterValueSetter.AddHostParameter(outputFeaturesParameter, divideFeaturesParameter);

            var idFieldParameter = ParameterCreator.CreateField(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decode("", 57399), ParameterType.Optional, ParameterDirection.Input);
            ParameterValueSetter.AddHostParameter(idFieldParameter, inputFeaturesParameter);
            ParameterValueSetter.AddHostParameter(idFieldParameter, outputFeaturesParameter);

            var bufferTypeParameter = SingletonHolder42311.CreateEnumParameter(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decode("", 60454), ParameterType.Required, ParameterDirection.Input, null);
            StaticHolder2722.SetValue(bufferTypeParameter, BufferType.NO_BUFFER);

            var bufferFieldParameter = FieldParameterFactory.CreateFieldSelector(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decode("", 63483), ParameterType.Optional, ParameterDirection.Input);
            ParameterFilterSetter.SetFilter(bufferFieldParameter, StaticHolder023.CreateFilter());
            ParameterValueSetter.AddHostParameter(bufferFieldParameter, divideFeaturesParameter);
            ParameterValueSetter.AddHostParameter(bufferFieldParameter, bufferTypeParameter);
            ParameterCallbackRegistrar.Register(bufferFieldParameter, UpdateBufferParameter);
            ParameterResetter.Reset(bufferFieldParameter, false);

            var bufferValueParameter = SelfHolder0193.CreateLinearUnit(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decode("", 62633), ParameterType.Optional, ParameterDirection.Input);
            ParameterValueSetter.AddHostParameter(bufferValueParameter, divideFeaturesParameter);
            ParameterValueSetter.AddHostParameter(bufferValueParameter, bufferTypeParameter);
            ParameterCallbackRegistrar.Register(bufferValueParameter, (Func<Task>)Slot127.Combine(ParameterCallbackReader.GetCallback(bufferValueParameter), new Func<Task>(UpdateBufferValueParameter)));
            ParameterResetter.Reset(bufferValueParameter, false);

            var parameters = ParameterBuilderFactory.Create();
            ParameterListBuilder.Add(parameters, inputFeaturesParameter);
            ParameterListBuilder.Add(parameters, outputFeaturesParameter);
            ParameterListBuilder.Add(parameters, divideFeaturesParameter);
            ParameterListBuilder.Add(parameters, idFieldParameter);
            ParameterListBuilder.Add(parameters, bufferTypeParameter);
            ParameterListBuilder.Add(parameters, bufferFieldParameter);
            ParameterListBuilder.Add(parameters, bufferValueParameter);
            return parameters;
        }

        private Task UpdateOutputFeatureClass()
        {
            var outputParameter = InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 58632));
            var inputParameter = InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 58897));
            return LayerSourceHelpers.DispatchAsync(StatisticsKeyResolver.GetKey(this), outputParameter, inputParameter, false, false);
        }

        private Task UpdateBufferParameter()
        {
            var selectedType = ((EnumValueParameter<BufferType>)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 58679))).Value;

            ParameterEnabledWriter.SetEnabled(InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 59108)), selectedType == BufferType.FIELD);
            ParameterEnabledWriter.SetEnabled(InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 57695)), selectedType == BufferType.CONSTANT);

            return Task.CompletedTask;
        }

        private Task UpdateBufferValueParameter()
        {
            var selectedType = ((EnumValueParameter<BufferType>)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 60884))).Value;

            ParameterEnabledWriter.SetEnabled(InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 58811)), selectedType == BufferType.FIELD);
            ParameterEnabledWriter.SetEnabled(InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 58780)), selectedType == BufferType.CONSTANT);

            var bufferValue = (LinearUnitParameter)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 58780));
            var spatialReference = SelfHolder0273.GetSpatialReference((SourceItemList)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 60934)));
            SelfHolder0283.SetSpatialReference(bufferValue, spatialReference);

            return Task.CompletedTask;
        }

        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            var paramName = InstanceHolder1339.GetName(param);
            if (paramName == StringResourceDecoder.Decode("", 62575))
            {
                if (!await SelfHolder0683.CheckCompatibility(param, InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 61025)))
                    || !await SelfHolder0683.CheckCompatibility(param, InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 63399))))
                {
                    StaticHolder057.cwby(result, SelfHolder0693.GetMessage(), ErrorSeverity.Unspecified);
                }
            }
            else if (paramName == StringResourceDecoder.Decode("", 61409))
            {
                SelfHolder0593.ValidateField(result, (FieldParameter)param, (IDataSourceCollection2)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 61025)), (IDatasetSource)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 62575)), null, true);
            }

            return result;
        }

        public override async Task Execute(
            IParameterCollection parameters,
            ICancelTracker trackCancel = null,
            OptionSet options = null,
            IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decode("", 60142));
            var inputDataSource = InstanceHolder4628.GetDataSource(inputDataSourceParameter);
            var useInputSelection = (options != null && SelfHolder0783.GetUseSelection(options)) || DataSourceChecker.HasSelection(inputDataSourceParameter);
            if (useInputSelection)
            {
                useInputSelection = await DataSourceNameReader.CheckSelectionAsync(inputDataSourceParameter);
            }

            var outputFeatureClassParameter = (OutputFeatureClassParameter)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decode("", 57521));
            await QueuedTask.Run(() =>
            {
                DataSourceParameterSetter.Apply(inputDataSourceParameter, StatisticsKeyResolver.GetKey(this));
                SelfHolder0313.ApplySelection(inputDataSourceParameter, StatisticsKeyResolver.GetKey(this), useInputSelection);
                OutputParameterSetter.Apply(outputFeatureClassParameter, StatisticsKeyResolver.GetKey(this));
            });

            string outputFeatureClassPath = SingletonHolder2818.GetCatalogPath(outputFeatureClassParameter);
            string outputName = SelfHolder0343.GetName(outputFeatureClassParameter);
            string outputWorkspacePath = SelfHolder0353.GetWorkspacePath(outputFeatureClassParameter);
            var inputFeatureSource = SelfHolder0333.GetFeatureSource(inputDataSource);

            var splitParameters = SingletonHolder43611.Create();
            SelfHolder0413.SetInputFeatureSource(splitParameters, inputFeatureSource);
            SelfHolder0423.SetUseInputSelection(splitParameters, useInputSelection);
            SelfHolder0433.SetOutputPath(splitParameters, outputFeatureClassPath);
            SelfHolder0443.SetOutputName(splitParameters, outputName);
            SelfHolder0453.SetOutputWorkspacePath(splitParameters, outputWorkspacePath);
            SingletonHolder43711.SetMethod(splitParameters, SplitPolygonsMethod.BY_FEATURE_LAYER);

            var divideByDataSourceParameter = (SourceItemList)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decode("", 62919));
            if (!DataSourceEmptyChecker.cunu(divideByDataSourceParameter))
            {
                var divideByDataSource = InstanceHolder4628.GetDataSource(divideByDataSourceParameter);
                var useDivideBySelection = (options != null && SelfHolder0783.GetUseSelection(options)) || DataSourceChecker.HasSelection(divideByDataSourceParameter);
                if (useDivideBySelection)
                {
                    useDivideBySelection = await DataSourceNameReader.CheckSelectionAsync(divideByDataSourceParameter);
                }

                SingletonHolder35712.SetSplitFeatureSource(splitParameters, SelfHolder0333.GetFeatureSource(divideByDataSource));
                SingletonHolder35812.SetUseSplitSelection(splitParameters, useDivideBySelection);
                await QueuedTask.Run(() =>
                {
                    ParameterStatistics.SetSplitDatastoreType(divideByDataSourceParameter, StatisticsKeyResolver.GetKey(this));
                    ParameterStatistics.SetSplitRowsCount(divideByDataSourceParameter, StatisticsKeyResolver.GetKey(this), useInputSelection);
                });
            }

            var idFieldParameter = (FieldParameter)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decode("", 59094));
            string idFieldName = StaticHolder2792.czsm(idFieldParameter);
            var addInputIdField = InstanceHolder0959.ctes(idFieldParameter) && !Slot260.cpca(idFieldName);
            SingletonHolder2475.SetStatistic(StatisticsKeyResolver.GetKey(this), StatisticsPropertyType.AddInputIdField, addInputIdField);
            SelfHolder0513.SetAddInputIdField(splitParameters, addInputIdField);
            SelfHolder0523.SetInputIdFieldName(splitParameters, SingletonHolder43811.GetAddInputIdField(splitParameters) ? idFieldName : string.Empty);

            var bufferTypeParameter = (EnumValueParameter<BufferType>)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decode("", 62434));
            BufferType bufferType = bufferTypeParameter.Value;
            SingletonHolder43911.SetBufferSource(splitParameters, (SplitPolygonsBufferSource)Enum.Parse(typeof(SplitPolygonsBufferSource), bufferType.ToString(), true));
            ParameterStatistics.SetEnumValue(bufferTypeParameter, StatisticsKeyResolver.GetKey(this), StatisticsPropertyType.Buffer);

            var bufferValueParameter = (LinearUnitParameter)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decode("", 60707));
            if (!DataSourceEmptyChecker.cunu(bufferValueParameter))
            {
                if (ExtentQueryHelper.GetValue(bufferValueParameter).HasValue)
                {
                    SingletonHolder40911.SetBufferValue(splitParameters, ExtentQueryHelper.GetValue(bufferValueParameter).Value);
                    SingletonHolder41011.SetBufferUnit(splitParameters, StaticHolder237.GetUnits(bufferValueParameter) != default(Units) ? SelfHolder0793.ToLinearUnit(StaticHolder237.GetUnits(bufferValueParameter)) : null);
                }
            }

            var bufferFieldParameter = (FieldSelector)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decode("", 57806));
            SingletonHolder44011.SetBufferField(splitParameters, DataSourceEmptyChecker.cunu(bufferFieldParameter) ? string.Empty : FieldNameReader2.GetFieldName(bufferFieldParameter));

            var operation = SingletonHolder44111.CreateOperation(splitParameters);
            SingletonHolder44211.SetInputFlag(operation, await QueuedTask.Run(() => SelfHolder0763.HasZ(inputFeatureSource)));
            SingletonHolder44311.SetSplitFlag(operation, await QueuedTask.Run(() => SelfHolder0753.HasM(inputFeatureSource)));
            await SingletonHolder44411.RunAsync(operation, trackCancel);
        }

        public override void SaveParametersState()
        {
            base.SaveParametersState();

            var bufferTypeParameter = (EnumValueParameter<BufferType>)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 60852));
            BufferType = bufferTypeParameter.Value;

            if (Buffer == null)
            {
                Buffer = new BufferValueConfig();
            }

            var bufferValue = (LinearUnitParameter)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 59075));
            Buffer.Value = ExtentQueryHelper.GetValue(bufferValue).GetValueOrDefault();
            Buffer.Units = StaticHolder237.GetUnits(bufferValue);

            if (IdField == null)
            {
                IdField = new IdField();
            }

            var idField = (FieldParameter)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 61746));
            SelfHolder0233.SetEnabled(IdField, InstanceHolder0959.ctes(idField));
            SelfHolder0243.SetFieldName(IdField, StaticHolder2792.czsm(idField));
        }

        public override void LoadParametersState()
        {
            base.LoadParametersState();

            var bufferTypeParameter = (EnumValueParameter<BufferType>)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 58449));
            BufferType selectedBufferType = BufferType;
            StaticHolder2722.SetValue(bufferTypeParameter, selectedBufferType);

            if (Buffer != null)
            {
                var bufferValue = (LinearUnitParameter)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 60232));
                SingletonHolder33812.SetValue(bufferValue, new double?(Buffer.Value));
                StaticHolder241.SetUnits(bufferValue, Buffer.Units);
            }

            if (IdField != null)
            {
                var idField = (FieldParameter)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decode("", 62860));
                StaticHolder3092.SetChecked(idField, SelfHolder0263.GetEnabled(IdField));
                StaticHolder2842.SetFieldName(idField, InstanceHolder1189.GetFieldName(IdField));
            }
        }
    }
}
