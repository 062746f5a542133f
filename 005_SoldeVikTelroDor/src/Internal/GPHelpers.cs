using ArcGIS.Core.Data;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Passes an input together with the names of its editable fields.
    /// </summary>
    internal sealed class FieldListTool : CategorizedToolBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldListTool"/> class.
        /// </summary>
        /// <param name="input">The input data.</param>
        /// <param name="fields">The fields; object id, geometry, global id and XML fields are skipped.</param>
        public FieldListTool(string input, params GeoprocessingHelpers.FieldDefinition[] fields)
        {
            string separator = StringResourceDecoder.Decrypt("", 63498);
            var editableFields = fields.Where(field => field.FieldType != FieldType.OID
                && field.FieldType != FieldType.Geometry
                && field.FieldType != FieldType.GlobalID
                && field.FieldType != FieldType.XML);
            string fieldNames = string.Join(separator, editableFields.Select(field => field.Name));
            this.parameters = new object[] { input, fieldNames };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 61656);
    }

    /// <summary>
    /// A tool taking an array of inputs and two fixed values.
    /// </summary>
    internal sealed class ArrayParameterTool : CategorizedToolBase
    {
        public ArrayParameterTool(string[] inputs)
        {
            this.parameters = new object[] { inputs, StringResourceDecoder.Decrypt("", 58761), StringResourceDecoder.Decrypt("", 62416) };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 59690);
    }

    /// <summary>
    /// A tool taking two values followed by ten default values.
    /// </summary>
    internal sealed class NamedPairTool : CategorizedToolBase
    {
        public NamedPairTool(string input, string output)
        {
            string defaultValue = StringResourceDecoder.Decrypt("", 57406);
            this.parameters = new string[] { input, output, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 62485);
    }

    /// <summary>
    /// A tool taking two values followed by seven default values.
    /// </summary>
    internal sealed class PairWithDefaultsTool : CategorizedToolBase
    {
        public PairWithDefaultsTool(string input, string output)
        {
            string defaultValue = StringResourceDecoder.Decrypt("", 62990);
            this.parameters = new string[] { input, output, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 63227);
    }

    /// <summary>
    /// A tool taking two values.
    /// </summary>
    internal sealed class ValuePairTool : CategorizedToolBase
    {
        public ValuePairTool(string input, string output)
        {
            this.parameters = new string[] { input, output };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 57430);
    }

    /// <summary>
    /// A tool taking two values.
    /// </summary>
    internal sealed class ValueCopyTool : CategorizedToolBase
    {
        public ValueCopyTool(string input, string output)
        {
            this.parameters = new string[] { input, output };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 60107);
    }

    /// <summary>
    /// A tool taking two values, an optional list and default settings.
    /// </summary>
    internal sealed class OptionalListTool : CategorizedToolBase
    {
        public OptionalListTool(string input, string output, string[] values = null)
        {
            this.parameters = new object[] { input, output, StringResourceDecoder.Decrypt("", 60154), values, StringResourceDecoder.Decrypt("", 60461), StringResourceDecoder.Decrypt("", 60461), null, "", 0, 0, 0, "" };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 58128);
    }

    /// <summary>
    /// A tool taking two values and a fixed third value.
    /// </summary>
    internal sealed class TripleValueTool : CategorizedToolBase
    {
        public TripleValueTool(string input, string output)
        {
            this.parameters = new string[] { input, output, StringResourceDecoder.Decrypt("", 61189) };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 60981);
    }

    /// <summary>
    /// A tool taking two values and an optional list.
    /// </summary>
    internal sealed class OptionalArrayTool : CategorizedToolBase
    {
        public OptionalArrayTool(string input, string output, string[] values = null)
        {
            this.parameters = new object[] { input, output, values, "", "" };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 57376);
    }

    /// <summary>
    /// A tool taking one or more inputs and a fixed value.
    /// </summary>
    internal sealed class SingleOrParamsTool : CategorizedToolBase
    {
        public SingleOrParamsTool(string input)
        {
            this.parameters = new string[] { input, StringResourceDecoder.Decrypt("", 58771) };
        }

        public SingleOrParamsTool(params string[] inputs)
        {
            this.parameters = new object[] { inputs, StringResourceDecoder.Decrypt("", 63161) };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 60961);
    }

    /// <summary>
    /// A tool taking a value followed by any number of values.
    /// </summary>
    internal sealed class ParamsTool : CategorizedToolBase
    {
        public ParamsTool(string input, params string[] values)
        {
            this.parameters = new object[] { input, values };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 59137);
    }

    /// <summary>
    /// A tool taking one input and fixed flags.
    /// </summary>
    internal sealed class SingleFlagTool : ListToolBase
    {
        public SingleFlagTool(string input)
        {
            this.parameters = new object[] { input, "", "", false, true, false, true };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 60074);
    }

    /// <summary>
    /// A tool taking an array of inputs and fixed flags.
    /// </summary>
    internal sealed class FlagArrayTool : ListToolBase
    {
        public FlagArrayTool(string[] inputs)
        {
            this.parameters = new object[] { inputs, "", false, true, true };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 58911);
    }

    /// <summary>
    /// A tool taking an array of inputs.
    /// </summary>
    internal sealed class ArrayOnlyTool : ListToolBase
    {
        public ArrayOnlyTool(string[] inputs)
        {
            this.parameters = new object[] { inputs, "" };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 62560);
    }

    /// <summary>
    /// A tool taking one input and seven further settings.
    /// </summary>
    internal sealed class EightFieldTool : ListToolBase
    {
        public EightFieldTool(string input)
        {
            this.parameters = new object[] { input, "", "", StringResourceDecoder.Decrypt("", 62003), "", "", StringResourceDecoder.Decrypt("", 61222), StringResourceDecoder.Decrypt("", 61222) };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 57598);
    }

    /// <summary>
    /// A tool taking an array of inputs and a value.
    /// </summary>
    internal sealed class ArrayAndValueTool : ArrayToolBase
    {
        public ArrayAndValueTool(string[] inputs, string value)
        {
            this.parameters = new object[] { inputs, value };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 61222);
    }

    /// <summary>
    /// A tool taking an array of inputs and a value.
    /// </summary>
    internal sealed class ArrayAndValueAltTool : ArrayToolBase
    {
        public ArrayAndValueAltTool(string[] inputs, string value)
        {
            this.parameters = new object[] { inputs, value };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 57394);
    }

    /// <summary>
    /// A tool taking two values followed by three default values.
    /// </summary>
    internal sealed class TripleStringTool : CategorizedToolBase
    {
        public TripleStringTool(string input, string output)
        {
            string defaultValue = StringResourceDecoder.Decrypt("", 62616);
            this.parameters = new string[] { input, output, defaultValue, defaultValue, defaultValue };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 60867);
    }

    /// <summary>
    /// A tool taking one input.
    /// </summary>
    internal sealed class SingleStringTool : ListToolBase
    {
        public SingleStringTool(string input)
        {
            this.parameters = new object[] { input, "" };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 60671);
    }

    /// <summary>
    /// A tool taking two values.
    /// </summary>
    internal sealed class PairPlainTool : CategorizedToolBase
    {
        public PairPlainTool(string input, string output)
        {
            this.parameters = new string[] { input, output };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 62121);
    }

    /// <summary>
    /// A tool taking one value.
    /// </summary>
    internal sealed class SingleValueTool : CategorizedToolBase
    {
        public SingleValueTool(string input)
        {
            this.parameters = new string[] { input };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 58781);
    }

    /// <summary>
    /// A tool taking two values followed by seven default values.
    /// </summary>
    internal sealed class SevenDefaultTool : CategorizedToolBase
    {
        public SevenDefaultTool(string input, string output)
        {
            string defaultValue = StringResourceDecoder.Decrypt("", 61969);
            this.parameters = new string[] { input, output, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue, defaultValue };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 61500);
    }

    /// <summary>
    /// A tool taking one input and two fixed values.
    /// </summary>
    internal sealed class DefaultedTool : CategorizedToolBase
    {
        public DefaultedTool(string input)
        {
            this.parameters = new object[] { input, StringResourceDecoder.Decrypt("", 62931), StringResourceDecoder.Decrypt("", 61982) };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 59950);
    }

    /// <summary>
    /// A tool taking an array of inputs and a value.
    /// </summary>
    internal sealed class ArrayValueTool : ArrayToolBase
    {
        public ArrayValueTool(string[] inputs, string value)
        {
            this.parameters = new object[] { inputs, value };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 62972);
    }

    /// <summary>
    /// A tool taking an array of inputs and a value.
    /// </summary>
    internal sealed class ArrayValueAltTool : ArrayToolBase
    {
        public ArrayValueAltTool(string[] inputs, string value)
        {
            this.parameters = new object[] { inputs, value };
        }

        /// <inheritdoc />
        protected override string ToolName => StringResourceDecoder.Decrypt("", 57421);
    }
}
