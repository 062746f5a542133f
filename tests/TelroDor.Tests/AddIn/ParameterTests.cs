using System.Threading.Tasks;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The tool parameters as the tools hold them: a value set from its text reads back typed and as text, and the
    // validation rules a tool adds decide whether the value is taken.
    public class ParameterTests
    {
        [Fact]
        public async Task A_required_parameter_with_a_rule_against_empty_values_is_refused_until_it_has_one()
        {
            var p = new DoubleValueParameter("Tool", "Distance");
            p.AddValidationRule(() => Task.FromResult(p.IsEmpty2 ? ValidationHelpers.FromError("empty") : null));

            var refused = await p.ValidateParameter();
            Assert.True(p.IsRequired);
            Assert.True(refused.HasErrors);
            Assert.True(p.HasBeenValidated);
            await p.Validate();
            Assert.True(p.HasError);

            await p.SetAsText("12.5");
            Assert.False((await p.ValidateParameter()).HasErrors);
            await p.Validate();
            Assert.False(p.HasError);
        }

        [Fact]
        public async Task An_output_chosen_in_a_geodatabase_names_its_workspace_and_dataset()
        {
            string gdbPath = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName() + ".gdb")).FullName;
            try
            {
                var output = new OutputFeatureClassParameter("Tool", "out_feature_class");
                await output.OpenAsync(System.IO.Path.Combine(gdbPath, "lines"));
                Assert.Equal((gdbPath, "lines"), (output.Workspace, output.DatasetName));
            }
            finally
            {
                System.IO.Directory.Delete(gdbPath);
            }
        }

        [Fact]
        public async Task A_numeric_parameter_reads_a_number_from_its_text_and_refuses_other_text()
        {
            var p = new DoubleValueParameter("Tool", "Distance");
            await p.SetAsText(2.5.ToString());
            Assert.Equal(2.5, p.Value);
            Assert.Equal(2.5.ToString(), p.ValueAsText);

            await p.SetAsText("abc");
            Assert.Equal(2.5, p.Value);

            var count = new IntValueParameter("Tool", "Count");
            await count.SetAsText("7");
            Assert.Equal(7d, count.Value);
        }

        [Fact]
        public async Task A_length_reads_back_from_its_text_and_is_no_value_outside_its_range()
        {
            var p = new LinearUnitParameter("Tool", "Tolerance") { Maximum = 100 };
            await p.SetAsText($"{5.5} Meters");
            Assert.Equal(5.5, p.Value);
            Assert.Equal(Units.Meters, p.SelectedUnits);

            var copy = new LinearUnitParameter("Tool", "Tolerance");
            await copy.SetAsText(p.ValueAsText);
            Assert.Equal((5.5, Units.Meters), (copy.Length, copy.SelectedUnits));

            await copy.SetAsText($"{3} º");
            Assert.Equal((3d, Units.Degree), (copy.Length, copy.SelectedUnits));

            p.Length = 250;
            Assert.Null(p.Value);
        }

        [Fact]
        public async Task A_boolean_reads_its_text_and_keeps_its_value_on_blank_text()
        {
            var p = new BooleanParameter("Tool", "Overwrite");
            await p.SetAsText("True");
            Assert.True(p.Value);
            Assert.Equal("true", p.ValueAsText);

            await p.SetAsText(" ");
            Assert.True(p.Value);
        }

        [Fact]
        public async Task A_choice_of_fields_reads_back_its_own_text_with_the_field_names_unquoted()
        {
            var descriptions = new System.Collections.Generic.Dictionary<CoordinateParameter, ParameterDescription>
            {
                [CoordinateParameter.X] = new ParameterDescription { DefaultFieldName = "PX" },
                [CoordinateParameter.Y] = new ParameterDescription { DefaultFieldName = "PY" },
            };
            var p = new EnumChoiceParameter<CoordinateParameter>("Tool", "Fields", ParameterType.Required, descriptions);
            p.Keys = new[] { CoordinateParameter.X, CoordinateParameter.Y };

            var copy = new EnumChoiceParameter<CoordinateParameter>("Tool", "Fields", ParameterType.Required, descriptions);
            await copy.SetAsText(p.ValueAsText);
            Assert.Equal(new[] { "PX", "PY" }, copy.DisplayNames.Values);
        }
    }
}
