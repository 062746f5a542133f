/*
 * A folder feature whose tag is a decoded string; its parent constructor hands the parent to the
 * base container.
 */
namespace SoldeVik.TelroDor.Internal
{
	internal sealed class KmlFolder : NodeContainer
	{
		internal const string ElementTag = "Folder";

		protected override string Tag
		{
			get
			{
				return StringResourceDecoder.Decrypt("", 61590);
			}
		}

		public KmlFolder()
		{
		}

		internal KmlFolder(KmlFeature parent) : base(parent)
		{
		}
	}
}
