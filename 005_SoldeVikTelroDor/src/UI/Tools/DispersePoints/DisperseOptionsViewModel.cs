/*
 * Builds the dispersal options page from four tool parameters. The tolerance and radius
 * linear-unit parameters are each wrapped in a DistanceSelectorViewModel sub-page. The method and
 * pattern enum parameters are exposed directly and through the DisperseType and DispersePattern
 * properties. Changes on the two enum parameters are relayed as this page's own property
 * notifications. Error and Complete combine the sub-pages' state with the base page's state, and
 * Dispose releases both sub-pages.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.DispersePoints
{
    public sealed class DisperseOptionsViewModel : ParameterPageViewModel
    {
        private readonly LinearUnitParameter _toleranceParameter;
        private readonly LinearUnitParameter _radiusParameter;

        public DisperseOptionsViewModel(
            LinearUnitParameter toleranceParameter, LinearUnitParameter radiusParameter,
            EnumValueParameter<DispersePointsMethod> methodParameter, EnumValueParameter<DispersePointsPattern> patternParameter)
            : base(new IParameter[] { toleranceParameter, radiusParameter, methodParameter, patternParameter })
        {
            // Sets the title field inherited from the base page.
            _title = UI.Properties.Resources.XtDispersePointsMethodPage_Title;

            methodParameter.PropertyChanged += OnMethodParameterPropertyChanged;
            patternParameter.PropertyChanged += OnPatternParameterPropertyChanged;

            _toleranceParameter = toleranceParameter;
            _radiusParameter = radiusParameter;
            PatternParameter = patternParameter;
            MethodParameter = methodParameter;

            // Each sub-page is built over the same parameter object kept in the field, so the
            // sub-page and Error read the same IsEnabled and value.
            ToleranceViewModel = new DistanceSelectorViewModel(_toleranceParameter);
            AddSubPage(ToleranceViewModel);
            RadiusViewModel = new DistanceSelectorViewModel(_radiusParameter);
            AddSubPage(RadiusViewModel);
        }

        private void OnPatternParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(StringResourceDecoder.Decrypt("", 59438));
        }

        private void OnMethodParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to the allowed Values list may show or hide the option flags, so both are
            // re-raised. A change to the selected Value raises a resource-named property instead,
            // and any other property change is ignored.
            if (e.PropertyName == EnumValueParameter<DispersePointsMethod>.ExpressionPropertyNames.Values)
                OnPropertyChanged(nameof(IsRandomlyOptionVisible), nameof(IsByClustersOptionVisible));
            else if (e.PropertyName == EnumValueParameter<DispersePointsMethod>.ExpressionPropertyNames.Value)
                OnPropertyChanged(StringResourceDecoder.Decrypt("", 63405));
        }

        public DistanceSelectorViewModel ToleranceViewModel { get; }
        public DistanceSelectorViewModel RadiusViewModel { get; }

        public EnumValueParameter<DispersePointsMethod> MethodParameter { get; }
        public EnumValueParameter<DispersePointsPattern> PatternParameter { get; }

        public bool IsRandomlyOptionVisible
        {
            // An option is visible only while its method is among the parameter's allowed values.
            get { return MethodParameter.Values.Contains(DispersePointsMethod.RANDOMLY); }
        }

        public bool IsByClustersOptionVisible
        {
            get { return MethodParameter.Values.Contains(DispersePointsMethod.BY_CLUSTERS); }
        }

        public DispersePointsMethod DisperseType
        {
            get { return MethodParameter.Value; }
            set
            {
                // The write to the underlying parameter is bracketed by changing and changed
                // notifications under the same resource-derived name.
                OnPropertyChanging(StringResourceDecoder.Decrypt("", 59236));
                MethodParameter.Value = value;

                OnPropertyChanged(StringResourceDecoder.Decrypt("", 59236));
            }
        }

        public DispersePointsPattern DispersePattern
        {
            get { return PatternParameter.Value; }
            set
            {
                OnPropertyChanging(StringResourceDecoder.Decrypt("", 61952));
                PatternParameter.Value = value;

                OnPropertyChanged(StringResourceDecoder.Decrypt("", 61952));
            }
        }

        public override string Error
        {
            get
            {
                var builder = new StringBuilder();

                // A disabled parameter's sub-page is skipped, so its error never reaches the page.
                if (_toleranceParameter.IsEnabled)
                {
                    string error = ToleranceViewModel.Error;
                    if (!string.IsNullOrEmpty(error))
                        builder.AppendLine(error);
                }

                // For example, if tolerance is enabled with an error and radius is disabled, the
                // result is that one error plus a newline. base.Error is returned only when
                // neither sub-page contributes text.
                if (_radiusParameter.IsEnabled)
                {
                    string error = RadiusViewModel.Error;
                    if (!string.IsNullOrEmpty(error))
                        builder.AppendLine(error);
                }

                return builder.Length > 0 ? builder.ToString() : base.Error;
            }
        }

        public override bool Complete
        {
            get
            {
                // Unlike Error, this does not consult IsEnabled: base completeness plus a value in
                // both distance sub-pages is required, and a missing value in either returns
                // false.
                if (base.Complete && ToleranceViewModel.Value.HasValue)
                {
                    var value = RadiusViewModel.Value;
                    return value.HasValue;
                }
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Sub-pages are disposed once, only on explicit disposal, while base.Dispose is always
            // called.
            if (!IsDisposed && disposing)
            {
                if (ToleranceViewModel != null)
                    ToleranceViewModel.Dispose();

                if (RadiusViewModel != null)
                    RadiusViewModel.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
