using System.Runtime.Serialization;

namespace Promotion
{
    [DataContract]
    public class Localization
    {
        //Specify the Language for the Promotion Window.
        [DataMember(Name = "language")]
        public string Language { get; set; }

        //Custom Back Button Text.
        [DataMember(Name = "backCaption")]
        public string BackButtonCaption { get; set; }

        //Custom Next Button Text.
        [DataMember(Name = "nextCaption")]
        public string NextButtonCaption { get; set; }

        //Custom Close Button Text.
        [DataMember(Name = "closeCaption")]
        public string CloseButtonCaption { get; set; }

        //Task Card slideshow interval.
        [DataMember(Name = "slideInterval")]
        public int SlideInterval { get; set; }

        //Provide an array with Card definitions.
        [DataMember(Name = "cards")]
        public Card[] Cards { get; set; }

        public void ApplyImageSourceFormat(string stringFormat)
        {
            foreach (var t in Cards)
            {
                t.theme = string.Format(stringFormat, t.theme);

                if (t.links is null)
                {
                    continue;
                }

                foreach (var l in t.links)
                {
                    if (!string.IsNullOrWhiteSpace(l.image))
                    {
                        l.image = string.Format(stringFormat, l.image);
                    }
                }
            }
        }
    }
}
