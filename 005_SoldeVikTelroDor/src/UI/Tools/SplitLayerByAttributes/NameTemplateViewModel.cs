/*
 * Backs the page where the naming template and postfix kind for split outputs are chosen. The
 * constructor wraps the template parameter in a string view model and the postfix parameter in an
 * enum selector, and registers both as sub-pages. Only the template parameter is handed to the
 * base page. Completeness, error and warning text are worked out on each read from the parameters
 * and the sub-pages. A command forwards template generation to the tool.
 */
using System;
using System.Text;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SplitLayerByAttributes;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;
using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.UI.Tools.SplitLayerByAttributes
{
    public sealed class NameTemplateViewModel : ParameterPageViewModel
    {
        private readonly SplitLayerByAttributesTool _tool;

        public NameTemplateViewModel(
            SplitLayerByAttributesTool tool,

            FieldParameter templateParameter,
            EnumValueParameter<DatasetNamePostfixType> postfixTypeParameter,
            EnumValueParameter<SplitByAttributesOutputType> outTypeParameter)
            : base(new IParameter[] { templateParameter })
        {
            _tool = tool;

            TemplateParameter = templateParameter;
            PostfixTypeParameter = postfixTypeParameter;

            TemplateVM = new StringViewModel(TemplateParameter);
            AddSubPage(TemplateVM);

            PostfixTypeVM = new EnumSelectorViewModel<DatasetNamePostfixType>(PostfixTypeParameter);
            AddSubPage(PostfixTypeVM);

            OutTypeParameter = outTypeParameter;
        }

        public StringViewModel TemplateVM { get; }
        public EnumSelectorViewModel<DatasetNamePostfixType> PostfixTypeVM { get; }
        
        /// <summary>
        /// The template may be blank only when the postfix kind is FIELD_VALUE. For example,
        /// FIELD_VALUE with an empty template is complete if the base page is complete. Any other
        /// postfix with a whitespace-only template is incomplete.
        /// </summary>
        public override bool Complete =>
            base.Complete && (PostfixTypeParameter.Value == DatasetNamePostfixType.FIELD_VALUE || !String.IsNullOrWhiteSpace(TemplateParameter.Value));

        public override string Error
        {
            get
            {
                // The base error and every non-blank error from ControlViewModels are joined with
                // no separator between them. The final Trim only strips whitespace at the two
                // ends.
                var errorText = new StringBuilder(base.Error);
                foreach (var message in ControlViewModels)
                {
                    var tmp = message.Error;
                    if (!String.IsNullOrWhiteSpace(tmp))
                    {
                        errorText.Append(tmp);
                    }
                }

                return errorText.ToString().Trim();
            }
        }

        public override string Warning
        {
            get
            {
                // Warnings are gathered the same way as errors: the base text first, then each
                // non-blank control warning, then trimmed.
                var warningText = new StringBuilder(base.Warning);
                foreach (var message in ControlViewModels)
                {
                    var tmp = message.Warning;
                    if (!String.IsNullOrWhiteSpace(tmp))
                    {
                        warningText.Append(tmp);
                    }
                }

                return warningText.ToString().Trim();
            }
        }

        /// <summary>
        /// The getter builds a new RelayCommand on every read. Running it first increments the
        /// GenerateTemplate statistic under the tool's name, then awaits the tool's template
        /// generation.
        /// </summary>
        public ICommand GenerateTemplateCommand => new RelayCommand(async (_) =>
        {
            StatisticsManager.IncreaseValue(_tool.Name, StatisticsPropertyType.GenerateTemplate);

            await _tool.GenerateTemplate();
        });

        private FieldParameter TemplateParameter { get; }
        private EnumValueParameter<DatasetNamePostfixType> PostfixTypeParameter { get; }
        private EnumValueParameter<SplitByAttributesOutputType> OutTypeParameter { get; }
    }
}
