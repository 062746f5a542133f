using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.Core.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[DebuggerNonUserCode]
	internal sealed class Resources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new SoldeVik.TelroDor.Internal.AbsentResourceManager(StringDecoder.Decode("", 59933), typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string ResourceString1 => ResourceManager.GetString(StringDecoder.Decode("", 59112), resourceCulture);

		internal static string ResourceString2 => ResourceManager.GetString(StringDecoder.Decode("", 62081), resourceCulture);

		internal static string ResourceString3 => ResourceManager.GetString(StringDecoder.Decode("", 59548), resourceCulture);

		internal static string ResourceString4 => ResourceManager.GetString(StringDecoder.Decode("", 63417), resourceCulture);

		internal static string ResourceString5 => ResourceManager.GetString(StringDecoder.Decode("", 63340), resourceCulture);

		internal static string ResourceString6 => ResourceManager.GetString(StringDecoder.Decode("", 63710), resourceCulture);

		internal static string ResourceString7 => ResourceManager.GetString(StringDecoder.Decode("", 59841), resourceCulture);

		internal static string ResourceString8 => ResourceManager.GetString(StringDecoder.Decode("", 62587), resourceCulture);

		internal static string ResourceString9 => ResourceManager.GetString(StringDecoder.Decode("", 63006), resourceCulture);

		internal Resources()
		{
		}
	}
}
