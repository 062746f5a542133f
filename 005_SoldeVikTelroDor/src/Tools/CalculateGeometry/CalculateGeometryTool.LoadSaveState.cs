/*
 * Copies the tool's parameter values into its customizable properties on save and pushes them back
 * into the parameters on load. Each of the five measures is stored as an Add flag plus a field
 * name. On save, the fields parameter's DisplayNames dictionary, keyed by measure, is the source.
 * On load, DisplayNames is rebuilt from the stored names and Keys is set to the measures whose Add
 * flag is true.
 */
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.CalculateGeometry
{
    partial class CalculateGeometryTool
    {
        public override void SaveParametersState()
        {
            base.SaveParametersState();

            var outputUnitsParam = (EnumValueParameter<Units>) Parameters[OutputUnitsParamName];
            DefaultOutputUnits = outputUnitsParam.Value;

            var measurementTypeParam = (EnumValueParameter<MeasurementType>) Parameters[MeasurementTypeParamName];
            MeasurementType = measurementTypeParam.Value;

            var fieldNames = ((EnumChoiceParameter<GeometryParameter>) Parameters["fields"]).DisplayNames;

            // Each config is created on the first save. Add records whether the measure is in
            // DisplayNames, but FieldName is overwritten only when it is present, so an unselected
            // measure keeps its last saved name.
            if (LengthField is null)
                LengthField = new LengthFieldConfig();

            // Example: with only AREA in DisplayNames, AreaField gets Add true and its name. The
            // other four get Add false and keep their names.
            var found = fieldNames.TryGetValue(GeometryParameter.LENGTH, out var fieldName);
            LengthField.Add = found;
            if (found)
                LengthField.FieldName = fieldName;

            if (PerimeterField is null)
                PerimeterField = new PerimeterFieldConfig();

            found = fieldNames.TryGetValue(GeometryParameter.PERIMETER, out fieldName);
            PerimeterField.Add = found;
            if (found)
                PerimeterField.FieldName = fieldName;

            if (AreaField is null)
                AreaField = new AreaFieldConfig();

            found = fieldNames.TryGetValue(GeometryParameter.AREA, out fieldName);
            AreaField.Add = found;
            if (found)
                AreaField.FieldName = fieldName;

            if (AcresField is null)
                AcresField = new AcresFieldConfig();

            found = fieldNames.TryGetValue(GeometryParameter.ACRES, out fieldName);
            AcresField.Add = found;
            if (found)
                AcresField.FieldName = fieldName;

            if (HectaresField is null)
                HectaresField = new HectaresFieldConfig();

            found = fieldNames.TryGetValue(GeometryParameter.HECTARES, out fieldName);
            HectaresField.Add = found;
            if (found)
                HectaresField.FieldName = fieldName;
        }

        // Load settings from last use
        public override void LoadParametersState()
        {
            base.LoadParametersState();

            var measurementTypeParam = (EnumValueParameter<MeasurementType>) Parameters[MeasurementTypeParamName];
            measurementTypeParam.Value = MeasurementType;

            var fieldsAndTypesParam = (EnumChoiceParameter<GeometryParameter>) Parameters["fields"];

            var originalDictionary = fieldsAndTypesParam.Descriptions;

            // If any config has never been saved, only the measurement type is restored and the
            // fields parameter keeps its constructed values.
            if (LengthField is null ||
                PerimeterField is null ||
                AreaField is null ||
                AcresField is null ||
                HectaresField is null
            )
            {
                return;
            }

            Dictionary<GeometryParameter, string> properties = new()
            {
                { GeometryParameter.LENGTH, LengthField.FieldName },
                { GeometryParameter.PERIMETER, PerimeterField.FieldName },
                { GeometryParameter.AREA, AreaField.FieldName },
                { GeometryParameter.ACRES, AcresField.FieldName },
                { GeometryParameter.HECTARES, HectaresField.FieldName }
            };

            foreach (var item in properties)
            {
                // Each stored name also becomes that measure's DefaultFieldName in the parameter's
                // descriptions.
                originalDictionary[item.Key].DefaultFieldName = item.Value;
            }

            // DisplayNames receives all five stored names, whether selected or not.
            fieldsAndTypesParam.DisplayNames = properties;

            Dictionary<GeometryParameter, bool> selection = new()
            {
                { GeometryParameter.LENGTH, LengthField.Add },
                { GeometryParameter.PERIMETER, PerimeterField.Add },
                { GeometryParameter.AREA, AreaField.Add },
                { GeometryParameter.ACRES, AcresField.Add },
                { GeometryParameter.HECTARES, HectaresField.Add }
            };

            IEnumerable<GeometryParameter> selectedFields = selection
                .Where(p => p.Value)
                .Select(p => p.Key);

            // Continuing the example, only AREA ends up selected.
            fieldsAndTypesParam.Keys = selectedFields;
        }
    }
}
