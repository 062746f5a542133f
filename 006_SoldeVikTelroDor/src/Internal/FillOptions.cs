/*
 * Holds three read-write drawing settings for a fill: whether the shape is filled, whether it is
 * outlined, and a Priority used as the color mode. None of the setters checks its value.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FillOptions
    {
        private bool isFilled;
        private bool isOutlined;
        private Priority colorMode;
        /// <summary>
        /// A new instance starts with fill and outline both on and the color mode at Priority.High,
        /// so an unmodified instance describes a filled, outlined shape.
        /// </summary>
        public FillOptions()
        {
            this.isFilled = true;
            this.isOutlined = true;
            this.colorMode = Priority.High;
        }
        public bool IsFilled
        {
            get
            {
                return this.isFilled;
            }
            set
            {
                this.isFilled = value;
            }
        }
        public bool IsOutlined
        {
            get
            {
                return this.isOutlined;
            }
            set
            {
                this.isOutlined = value;
            }
        }
        public Priority ColorMode
        {
            get
            {
                return this.colorMode;
            }
            set
            {
                this.colorMode = value;
            }
        }
    }
}
