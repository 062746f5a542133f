/*
 * Lets the user choose how a buffer is defined, with types such as none, a constant distance or a
 * field of a chosen layer. The constructor builds a field sub-page and a distance sub-page, each
 * bound to its own parameter, and subscribes to changes on the layer parameter. When the layer
 * changes, the handler loads that layer's fields into the field parameter and raises a change of
 * Complete. Error and Complete consult only the sub-page that matches the current buffer type.
 * Dispose removes the layer subscription.
 */
#nullable disable
using System;
using System.ComponentModel;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class BufferSelectorViewModel : ParameterPageViewModel
    {
        public BufferSelectorViewModel(
            EnumValueParameter<BufferType> bufferTypeParameter,
            IRangeParameter bufferValueParameter,
            FieldSelector bufferFieldParameter,
            IDataSourceCollection2 bufferDefinitionLayerParameter
            )
            : base(new IParameter[] { bufferTypeParameter })
        {
            BufferTypeParameter = bufferTypeParameter;
            BufferValueParameter = bufferValueParameter;
            BufferFieldParameter = bufferFieldParameter;
            BufferDefinitionLayerParameter = bufferDefinitionLayerParameter;

            //Wire the Field VM to the Field GP Parameter
            BufferFieldVM = new FieldsSelectorViewModel(BufferFieldParameter) { ChangedByStatisticsProperty = StatisticsPropertyType.BufferFieldsChangedBy };
            AddSubPage(BufferFieldVM);

            //Wire the Value VM to the Value GP Parameter
            BufferValueVM = new DistanceSelectorViewModel(BufferValueParameter) { AllowEmpty = false };
            AddSubPage(BufferValueVM);

            //Wire the internal "layer changed" event handler
            BufferDefinitionLayerParameter.PropertyChanged += BufferDefinitionLayerParameter_PropertyChanged;
        }
        /// <summary>
        /// Reacts to every property change of the layer parameter, whatever e.PropertyName says. A
        /// selected source that is not an IFieldSource, null included, yields an empty field list,
        /// which clears the choices.
        /// </summary>
        private void BufferDefinitionLayerParameter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                var fieldParameter = BufferFieldParameter;
                if (fieldParameter == null)
                    return;

                var layerParameter = BufferDefinitionLayerParameter;
                if (layerParameter == null)
                    return;

                //Update the field choices
                var fieldSource = layerParameter.Selected as IFieldSource;
                var fields = fieldSource != null ? fieldSource.Fields : Array.Empty<IFieldDefinition>();
                fieldParameter.Fields = fields; // the fields page reloads its list from the parameter

                // Only an IFieldSource whose Fields is null reaches this fallback. An empty array
                // leaves the buffer type as it is.
                if (fields == null && BufferType == BufferType.FIELD)
                    BufferType = BufferType.NO_BUFFER;

                OnPropertyChanged(nameof(Complete));
            }
            catch { }
        }

        private EnumValueParameter<BufferType> BufferTypeParameter
        {
            get;
        }

        private IRangeParameter BufferValueParameter
        {
            get;
        }

        private FieldSelector BufferFieldParameter
        {
            get;
        }

        private IDataSourceCollection2 BufferDefinitionLayerParameter
        {
            get;
        }

        /// <summary>
        /// Only CONSTANT and FIELD delegate to a sub-page; every other type returns the empty
        /// string.
        /// </summary>
        public override string Error 
        {
            get
            {
                //No error by default
                var Msg = string.Empty;

                //Return any errors depending on the user's choice
                switch (BufferType)
                {
                    case BufferType.CONSTANT:
                        Msg = BufferValueVM.Error;
                        break;
                    case BufferType.FIELD:
                        Msg = BufferFieldVM.Error;
                        break;
                    default:
                        break;
                }
                return Msg;
            }
        }

        /// <summary>
        /// The handler is removed only on an explicit dispose and only the first time; the base
        /// dispose is still called on each path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                if (disposing)
                {
                    BufferDefinitionLayerParameter.PropertyChanged -= BufferDefinitionLayerParameter_PropertyChanged;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// For FIELD, the sub-page must be complete, the parameter non-empty and a field selected.
        /// For CONSTANT, a value must be set. Any other type counts as complete.
        /// </summary>
        public override bool Complete 
        {
            get
            {
                var BType = BufferType;

                switch (BType)
                {
                    case BufferType.FIELD:
                        return BufferFieldVM.Complete && !BufferFieldParameter.IsEmpty2 && BufferFieldParameter.SelectedField != null;

                    case BufferType.CONSTANT:
                        return BufferValueVM.Value != null;

                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Forwards to the field sub-page, which the constructor starts at BufferFieldsChangedBy.
        /// </summary>
        public StatisticsPropertyType? FieldChangedByStatisticsProperty
        {
            get => BufferFieldVM.ChangedByStatisticsProperty;
            set => BufferFieldVM.ChangedByStatisticsProperty = value;
        }

        public BufferType BufferType
        {
            // A missing type parameter reads as NO_BUFFER.
            get => BufferTypeParameter is null ? BufferType.NO_BUFFER : BufferTypeParameter.Value;
            set
            {
                // The write is bracketed by changing and changed notices for Complete, because
                // Complete is derived from the buffer type.
                OnPropertyChanging(nameof(Complete));
                BufferTypeParameter.Value = value;
                OnPropertyChanged(nameof(Complete));
            }
        }

        /// <summary>
        /// Offers the field option when no source is selected or the source exposes fields. Returns
        /// false when there is no layer parameter.
        /// </summary>
        public bool BufferFieldOptionVisible 
        {
            get
            {
                var layerParameter = BufferDefinitionLayerParameter;
                if (layerParameter == null)
                    return false;

                var source = layerParameter.Selected;
                return source == null || source is IFieldSource;
            }
        }

        public FieldsSelectorViewModel BufferFieldVM
        {
            get;
        }

        public DistanceSelectorViewModel BufferValueVM
        {
            get;
        }
    }
}
