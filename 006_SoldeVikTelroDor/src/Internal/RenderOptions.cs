/*
 * Groups render settings as plain read-write properties: an enabled flag, an Orientation display
 * mode, a label and a nested FillOptions.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class RenderOptions
    {
        private bool isEnabled;
        private Orientation displayMode;
        private string label;
        private FillOptions fillOptions;
        /// <summary>
        /// A new instance is disabled and vertical. Label and FillOptions stay null until assigned,
        /// so code that reads FillOptions.IsFilled must assign or check FillOptions first.
        /// </summary>
        public RenderOptions()
        {
            this.isEnabled = false;
            this.displayMode = Orientation.Vertical;
        }
        public bool IsEnabled
        {
            get
            {
                return this.isEnabled;
            }
            set
            {
                this.isEnabled = value;
            }
        }
        public Orientation DisplayMode
        {
            get
            {
                return this.displayMode;
            }
            set
            {
                this.displayMode = value;
            }
        }
        public string Label
        {
            get
            {
                return this.label;
            }
            set
            {
                this.label = value;
            }
        }
        /// <summary>
        /// Only the reference is stored, so a change made through it shows on every holder of the
        /// same FillOptions instance.
        /// </summary>
        public FillOptions FillOptions
        {
            get
            {
                return this.fillOptions;
            }
            set
            {
                this.fillOptions = value;
            }
        }
    }
}
