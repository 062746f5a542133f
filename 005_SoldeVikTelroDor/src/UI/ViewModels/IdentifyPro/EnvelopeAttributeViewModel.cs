/*
 * Wraps a geometry attribute whose value is an EnvelopeCoordinates. It exposes the X and Y bounds
 * directly and, when the envelope has Z, wraps ZMin and ZMax as child attribute view models.
 * ToString renders the bounds as text.
 */
using System.Text;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public class EnvelopeAttributeViewModel : GeometryAttributeViewModel
    {
        public EnvelopeAttributeViewModel(IInfoItem attribute)
            : base(attribute)
        {
            // Extent reads Model, so this depends on the base constructor having stored the
            // attribute first; without Z, both Z properties stay null.
            if (this.Extent.HasZ)
            {
                this.ZMin = new GeometryAttributeViewModel(this.Extent.ZMin);
                this.ZMax = new GeometryAttributeViewModel(this.Extent.ZMax);
            }
        }
        
        private EnvelopeCoordinates Extent => (EnvelopeCoordinates)this.Value;
        public object XMin => this.Extent.XMin;
        public object XMax => this.Extent.XMax;
        public object YMin => this.Extent.YMin;
        public object YMax => this.Extent.YMax;
        /// <summary>
        /// True only when the constructor created both Z wrappers, that is, when the envelope
        /// reported Z at construction.
        /// </summary>
        public bool HasZ => this.ZMin != null && this.ZMax != null;
        public GeometryAttributeViewModel ZMin { get; }
        public GeometryAttributeViewModel ZMax { get; }
        public override string ToString()
        {
            var buffer = new StringBuilder();

            buffer.Append($"XMin: {this.Extent.XMin.Value}");
            buffer.Append($"XMax: {this.Extent.XMax.Value}");
            buffer.Append($"YMin: {this.Extent.YMin.Value}");
            buffer.AppendLine($"YMax: {this.Extent.YMax.Value}");

            if (this.HasZ)
            {
                // The Z bounds follow the X/Y line after an empty line.
                buffer.AppendLine();
                buffer.Append($"ZMin: {this.Extent.ZMin.Value}");
                buffer.AppendLine($"ZMax: {this.Extent.ZMax.Value}");
            }

            return buffer.ToString();
        }
    }
}
