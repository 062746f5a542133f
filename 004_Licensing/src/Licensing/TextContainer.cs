/*
 * Base of TypeReference: holds the plain name text, which ElementTypeReference overrides.
 */
namespace Licensing
{
    internal class TextContainer
    {
        private string text;

        public TextContainer(string text)
        {
            this.text = text;
        }

        public virtual string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }
    }
}
