/*
 * Exposes a set of static, read-only text properties. Each one passes an encoded literal and an
 * integer to StringResourceDecoder.Decrypt, then passes the result to
 * SingletonHolder3635.GetString along with the resource manager from
 * SelfInstanceHolder094.GetResourceManager and the class's resourceCulture value. No property
 * stores its result, so every read repeats the decoding and the lookup. All properties share
 * resourceCulture, so its value at the moment of a read decides which culture reaches the lookup.
 * The same property can therefore return different text after that value changes.
 */
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Core.Customization_old;

internal sealed partial class CustomizerResources
{
	/// <summary>
	/// Arguments are evaluated left to right, so GetResourceManager runs first, then Decrypt with
	/// the literal and its paired integer, and resourceCulture is read last. Nothing here catches
	/// an exception from any of these calls, so it reaches whoever read the property.
	/// </summary>
	internal static string LocalizedText015 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("ïÉ•Á¿ˆÇ˜Ê¿ç∂ü¨", 58638), resourceCulture);

	/// <summary>
	/// Each literal is paired with its own integer, and both go to Decrypt together. The key that
	/// reaches GetString is whatever Decrypt returns for that exact pair, so keep the literal and
	/// its integer together when adding, copying or moving a property.
	/// </summary>
	internal static string LocalizedText025 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("÷Ù‹†öÖ˙ÛâÅÉ∆§ê±º∫∂∫∞¶ˆªæøœ√ÉÜÜÄº∫ªø≥∏∫åã•É¨æ∫¥∏ƒ±œº¬ÕÁ’ˆ„˜»", 62649), resourceCulture);

	/// <summary>
	/// As an expression-bodied static property, it has no setter and needs no instance of
	/// CustomizerResources. Callers in the assembly read it as
	/// CustomizerResources.LocalizedText035, and each read runs the whole expression again.
	/// </summary>
	internal static string LocalizedText035 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("“„…‰•¡˜Ì≈ó£ê±º∏∞¾≥∑∂ªø±ø∫º¡¨∞æø≥∑∑ü”«§Î®ê°π≥∑æ¢ˇÛè®≠øμ∏½ÀŒﬂí", 58421), resourceCulture);

	internal static string LocalizedText045 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("“„…‰•¡˜òÉ∑©Ѩ±̊∑∑‚∏æª≥∏æå™ŸΩÑ≥ø∫ΩŸÙÁ‡ÅÖÿÚÓèÉ³ŸöüÜ", 62469), resourceCulture);

	internal static string LocalizedText055 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("“„…‰•¡˜Ã˝Â´¨§Ôùú", 58337), resourceCulture);

	internal static string LocalizedText065 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("“„…‰•¡˜Ã˝Â´¨§Ôùú∑", 58345), resourceCulture);

	internal static string LocalizedText075 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("“„…‰•¡˜Ã˝Â´¨§Ôùú©", 58154), resourceCulture);

	internal static string LocalizedText085 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜òˆ΢¬ÇØâ£ÎÙåãá", 63458), resourceCulture);

	internal static string LocalizedText095 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜òˆ΢¬ÇØâ£‚ÖÖõòù", 60219), resourceCulture);

	internal static string LocalizedText105 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜òˆ΢¬ÇØâ£⁄ÛΩÎÑò", 60592), resourceCulture);

	internal static string LocalizedText115 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜òˆ΢¬ÇØâ£ÿÁÌ‚˝èáßøú", 62831), resourceCulture);

	/// <summary>
	/// Repeated reads, for example inside a loop, repeat the decoding and the lookup every time. A
	/// caller that needs the text many times can read it once into a local, provided
	/// resourceCulture is not expected to change in between.
	/// </summary>
	internal static string LocalizedText125 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜òˆ΢¬ÇØâ£—ÛÌÇ˜çÜñ", 62464), resourceCulture);

	internal static string LocalizedText135 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜Ù⁄¬½®†“Ì˚‡Ëã", 59763), resourceCulture);

	internal static string LocalizedText145 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜ı¥ö¿∑¨±ΩŸÁ‚Òä", 60416), resourceCulture);

	internal static string LocalizedText155 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜ı¥ö¿∑¨±ΩŸÙÁ‡ÄÖÕÿÚÓèÖË", 60833), resourceCulture);

	internal static string LocalizedText165 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜ı¥ö¿∑¨±ΩŸÙÁ‡ÄÖÕô›éåÂ", 60222), resourceCulture);

	internal static string LocalizedText175 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜ı¥ö¿∑¨±ΩŸ˘ğ∏ñò˙úô™", 60126), resourceCulture);

	internal static string LocalizedText185 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜ı¥ö¿∑¨±ΩŸ˘üÊı“Î", 58403), resourceCulture);

	internal static string LocalizedText195 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜a≤±∑ÀÑÍó§Ô¬", 59390), resourceCulture);

	internal static string LocalizedText205 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜a≤±∑ÀÑÍó§Ô¬ˇ∑", 60997), resourceCulture);

	internal static string LocalizedText215 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜a≤±∑ÀÑÍó§Ô¬ˆ≤", 62703), resourceCulture);

	/// <summary>
	/// The internal modifier keeps these properties out of reach of ordinary code outside this
	/// assembly. Renaming or removing one therefore concerns callers compiled into the same
	/// assembly.
	/// </summary>
	internal static string LocalizedText225 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜a¬≤ªø¡≥‹ˆ¡Ï‚˛", 57673), resourceCulture);

	internal static string LocalizedText235 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜a¬≤ªø¡≥‹ˆ¡Ï⁄Ù…¬¨", 58271), resourceCulture);

	internal static string LocalizedText245 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’“„…‰•¡˜a¬≤ªø¡≥‹ˆ¡Ï⁄Ù…¬¨µ¬ùú", 62216), resourceCulture);

	internal static string LocalizedText255 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("ﬂ×“ƒ∑˛ß•±πæ¶“Õò", 59037), resourceCulture);

	internal static string LocalizedText265 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("ﬂ„ƒ«≠ÒûÄëóï–", 58335), resourceCulture);

	internal static string LocalizedText275 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("ﬂ…„≈…ê⁄íàê’è≤ŸåÊ", 61230), resourceCulture);

	internal static string LocalizedText285 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("ﬂ…„≈…ê⁄íàê›®´°ÜâãÅ«¢ê±º∽∏60", 61335), resourceCulture);

	internal static string LocalizedText295 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("ﬂ…„≈…ê⁄íàê›®´°ÜâãÅ«¢ê±º", 62953), resourceCulture);

	internal static string LocalizedText305 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’ı‹Ä¬„ÉâÜú±∆–Ólà", 62194), resourceCulture);

	internal static string LocalizedText315 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’ı‹Ä¬„ÉâÜú±∆–˝’òàÅó¶óõâ", 59039), resourceCulture);

	/// <summary>
	/// Whatever GetString returns is passed straight back to the caller. This property adds no
	/// fallback or default text for a key the resource manager does not hold, so any such handling
	/// depends on GetString.
	/// </summary>
	internal static string LocalizedText325 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’ı‹Ä¬„ÉâÜú±∆–˝’ÆöûñΩú®ä§ó", 60392), resourceCulture);

	internal static string LocalizedText335 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’ı‹Ä¬„ÉâÜú±∆–Ê„„õè°Ÿ˚∂ì®", 58160), resourceCulture);

	internal static string LocalizedText345 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’ı‹Ä¬„ÉâÜú±∆–˚ÈÀ•ÉÒÑÄæå˘ÉÕ˛", 61824), resourceCulture);

	internal static string LocalizedText355 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’ı‹Ä¬„ÉâÜú±∆–Ê≥µ«4«3««¥póüÀÀìΩàñÔ≠®îè°Ÿ˚∂ìî≤", 59082), resourceCulture);

	internal static string LocalizedText365 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’ı‹Ä¬„ÉâÜú±∆–Ó≥√∆ÿÀŒÇÆå®®ö˚“ÊÙ°Ω·ÍÜÓ", 59527), resourceCulture);

	internal static string LocalizedText375 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’ı‹Ä¬„ÉâÜú±∆–·Ò∑´§øÛÄ©πóÛê´¢ÈÁ«Á˙˙˚", 60961), resourceCulture);

	internal static string LocalizedText385 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’ı‹Ä¬„ÉâÜú±∆–·Ò∑´§øÛÄ©πó¡¢Òøøå§ñöòÀÔÒá˝Ï", 60453), resourceCulture);

	internal static string LocalizedText395 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’ı‹Ä¬„ÉâÜú±∆–·Ò∑´§øÛÄ©πó¡¢Òøøå§ñöòÀÔò¨Íá", 62405), resourceCulture);

	internal static string LocalizedText405 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’ı‹Ä¬„ÉâÜú±∆–·Ò∑´§øÛÄ©πó¡¢ò˙Û≠ˆÔè¨", 59404), resourceCulture);

	/// <summary>
	/// The property name plays no part in the lookup; only the value Decrypt produces does.
	/// Renaming this property leaves the text it returns unchanged, while editing its literal or
	/// integer changes the key.
	/// </summary>
	internal static string LocalizedText414 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’ı‹Ä¬„ÉâÜú±∆–·Ò∑´§øÛÄ©πó¡¢ò˙Û≠ˆÔÄöÔºª", 60588), resourceCulture);

	/// <summary>
	/// Like every property in this class, a read writes no state. The only shared value it depends
	/// on is resourceCulture, which it reads but never changes.
	/// </summary>
	internal static string LocalizedText424 => SingletonHolder3635.GetString(SelfInstanceHolder094.GetResourceManager(), StringResourceDecoder.Decrypt("’ı‹Ä¬„ÉâÜú±∆–·Ò∑´§øÛÄ©πó¡¢ò˙Û≠ˆÔÉÙ˝˘Ô", 59161), resourceCulture);
}
