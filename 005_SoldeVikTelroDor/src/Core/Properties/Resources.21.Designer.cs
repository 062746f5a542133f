namespace SoldeVik.TelroDor.Core.Properties {
    /// <summary>
    ///  Strongly-typed and parameterized string resources.
    /// </summary>
    internal sealed partial class Resources {
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString016 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0053\u0051\u004c\u0020\u0063\u006f\u006e\u006e\u0065\u0063\u0074\u0069\u006f" +
                            "n\u0020\u0074\u0079\u0070\u0065\u0020u\u006e\u006b\u006e\u006f\u0077n\u003a\u0020\u0027\u007b\u0030\u007d\u0027", 61947), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString026 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004b\u006e\u006f\u0077\u006e\u0020\u0074\u0079\u0070\u0065\u0020\a\t\u0016\u001f&#$\u007b\u0030" +
                            "!\u0014.%+\u001d!#!%\u001b%", 61617), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString036 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("SQL column type unknown: \'{0}\'", 61979), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString046 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0057\u0061\u0072\u006e\u0069\u006e\u0067\u0020\u005b\u0100\u0166\u0208\u030a\u019c" +
                            "\u001d\u00fc)\u0328\u0231!\u0001.&\u031bу", 62873), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString056 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004d\u0069\u0073\u0073i\u006e\u0067\u0020\u0078\u006d\u006c\u0020d\u0065\u0063l\u0061" +
                            "r\u0061t\u0069\u006f\u006e", 58828), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString066 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004d\u0069\u0073\u0073\u0069\u006e\u0067\u0020o\u0062\u006a\u0065c\u0074\u0020\u0074\u0079\u0070\u0065" +
                            "\u0020\u0027\u007b\u0030\u007d\u0027 \u0066\u006f\u0072\u0020\u0066\u0069\u0065\u006c\u0064\u0020\u0065\u0078\u0065\u0063\u0075\u0074e", 59175), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString076 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004e\u006f\u0076e\u006d\u0062\u0065\u0072\u0020\u0073\u0068\u006f\u0075\u006c\u0064\u0020\u0062" +
                            "e\u0020\u0061\u0020\u0053\u0069\u006e\u0067\u006c\u0065\u0050\u006f\u006c\u0079\u0067\u006f\u006e\u002e\u0020\u0023\u0054\u006f\u006f", 61163), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString086 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004d\u0069\u0073\u0073\u0069\u006e\u0067\u0020\u006d\u0061\u0072\u006b\u0065\u0072\u0020f\u006f" +
                            "\u0072\u0020\u007b\u0030\u007d\u020d\u000f\t\032\u0011\u004d \u0019\u010d#KR", 60121), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString096 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0054\u0072\u0061c\u006b\u0069n\u0067\u0020\u005b\u0100\u0166\u0208\u030a\u019c\b\u00fc-\u0217" +
                            "$\u0001.&\u0319ы", 59467), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString106 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004d\u0069\u0073\u0073i\u006e\u0067\u0020\u0062\u006f\u006f\u006b\u006d\u0061r\u006b\u0020f" +
                            "o\u0072\u0020\u007b\u0030\u007d\u020b\u0013\u0013\u000f\u0013\u0007N\u0016\u0013\u0010", 59279), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString116 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004e\u006f\u0076\u0065m\u0062\u0065\u0072\u0020\u0073\u0068\u006f\u0075\u006c\u0064\u0020" +
                            "\u0062\u0065\u0020\u004d\u0075\u006c\u0074\u0069\u0050\u006f\u006c\u0079\u0067o\u006e\u002e\u0020\u0023\u0054o\u004f", 63487), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString126 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0057\u0061\u0072\u006e\u0069n\u0067\u0020\u0025\u0042\u005b\u0100\u0166#\u0334\u00fc^\u0234" +
                            "\u0218 !.\u0006\u031bу", 59009), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString136 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004d\u0069\u0073\u0073\u0069\u006e\u0067\u0020\u0066\u0069\u0065l\u0064\u0020\u0027\u007b\u0030" +
                            "\u001d\u020a\u000f\u0001N\u0016\u0013\u0010", 62083), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString146 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004d\u0069\u006c\u0065\u0073\u0074\u006f\u006e\u0065\u0020\u004c\u0069\u006e\u006b\u0048\u0061" +
                            "\u006e\u0064\u006c\u0065", 57673), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString156 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u005b\u0100\u0166#\u0334\u00fc:\u0212\u0028!.)\u001b\u031bу0#\u0011\u0002 & \u0111" +
                            ".\f\u0031.! \u030b\u002cґ", 62900), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString166 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004f\u006e\u006c\u0079\u0020\u0073\u0065\u0067\u006d\u0065\u006e\u0074\u0073\u0020\u0062\u0065" +
                            "\u0020\u0072\u0065\u0076\u0065\u0072\u0073\u0069\u0062\u006c\u0065", 57744), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString176 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\t\u0016\u0044\u0049\u0011\u007f\u001b\t\u00041\u001b\u0010\u0016\u0011\u0019\u0006\u0044\u004f\u0002\n until ADMIN" +
                            " domain is created", 62244), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString186 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0046\u006f\u0075\u006e\u0064\u0020{0} \u0065x\u0063\u0065\u0070\u0074\u0069\u006f\u006e\u0073" +
                            " \u0077\u0068\u0069\u006c\u0065\u0020\u0063o\u006d\u0070ac\u0074\u0069\u006e\u0067", 61921), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString196 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0057a\u0072n\u0069\u006e\u0067\u0020\u005b\u0100\u0166\u0208\u030a\u019c2\u0111/\u0217). " +
                            ".\u001b\u031bу", 59005), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString206 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0044\u0069\u0064\u0020n\u006f\u0074\u0020\u0066\u0069\u006e\u0064\u0020\u0066\u0069\u0065\u006c\u0064\u0020a" +
                            "\u006e\u0064\u0020r\u0065\u0070\u006c\u0061\u0063\u0065\u0020\u002c\u0020\u0067\u0020\u0073\u0074\u0072\u0069\u006e\u0067\u0073", 58224), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString216 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004e\u006f\u0077\u0020b\u0075\u0069l\u0064\u0069\u006e\u0067\u0020\u0074\u0061\u0062\u006c\u0065" +
                            "s\u002e\u002e\u002e", 59407), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString226 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004e\u006f\u0020\u0066\u0065\u0061t\u0075\u0072\u0065\u0073\u0020\u0066\u006f\u0075\u006e" +
                            "\u0064\u0020\u0066\u006f\u0072\u0020\u0027\u007b\u0030\u007d\u0027", 61460), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString236 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004d\u0069\u0073\u0073\u0069\u006e\u0067\u0020\u0043\u006f\u0075\u006e\u0074\u0020\u004e\u006f" +
                            "d\u0065\u0020\u0069\u006e\u0020\u0027\u007b\u0030\u007d\u0027", 57681), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString246 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0049\u006e\u0076\u0061\u006c\u0069\u0064\u0075\u0073\u0020\u006f\u0062\u006a\u0065\u0063\u0074\u0069" +
                            "\u0064\u0020\u0061\u0074\u0074\u0072\u0069\u0062\u0075\u0074\u0065\u0020pr\u006f\u0070\u0065\u0074\u0065\u0072\u0074produ" +
                            "cer", 59340), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString256 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004e\u006f\u0020\u0066\u0069\u0065\u006c\u0064\u0020\u006f\u0066\u0020\u0074\u0079\u0070\u0065" +
                            "\u0020\u0027\u007b\u0030\u007d\u0027\u0020\u0066\u006f\u0075\u006e\u0064\u0020\u0069\u006e\u0020\u0027\u007b\u0031\u007d\u0027", 58783), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString266 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004e\u006f\u0020\u0066\u0069\u0065\u006c\u0064\u0020\u006f\u0066\u0020\u0074\u0079\u0070\u0065" +
                            "\u0020\u0078\u006d\u006c\u0064\u006f\u0063\u0075\u006d\u0065n\u0074\u0020f\u006f\u0075\u006e\u0064\u0020\u0069\u006e\u0020\u0027\u007b\u0030\u007d\u0027", 61211), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString276 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004e\u006f\u0020\u0066\u0065\u0061t\u0075\u0072\u0065\u0020d\u0065\u0073\u0063\u0072\u0069\u0070" +
                            "\u0074o\u0072\u0020\u0066\u006f\u0075\u006e\u0064\u0020\u0069\u006e\u0020\u0027\u007b\u0030\u007d\u0027", 62132), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString286 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004e\u006f\u0020\u0066\u0065\u0061t\u0075\u0072\u0065\u0020\u0066\u006f\u0075\u006e\u0064\u0020" +
                            "\u0066\u006f\u0072\u0020\u006d\u0065\u0073\u0068\u0020\u0027\u007b\u0030\u007d\u0027", 60631), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString296 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0052\u0065a\u0064\u0069\u006e\u0067\u0020\u005b\u0100\u0166#\u0334\u00fc-\u021c%$.\b\u00fc" +
                            "$\u0239/%$.\u000f\u0246ѱ", 58483), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString306 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004e\u006f\u0020\u0066\u0065\u0061t\u0075\u0072\u0065\u0020\u0066\u006f\u0075\u006e\u0064\u0020" +
                            "\u0066\u006f\u0072\u0020\u006d\u0068\u0075\u006e \u0027\u007b\u0030\u007d\u0027", 58592), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString316 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004e\u006f\u0020\u0066\u0065\u0061t\u0075\u0072\u0065\u0020\u0066\u006f\u0075\u006e\u0064\u0020" +
                            "\u0066\u006f\u0072\u0020\u006d\u006d \u0027\u007b\u0030\u007d\u0027", 58685), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString326 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0057\u0061\u0072\u006e\u0069\u006e\u0067 \u005b\u0100\u0166\u0208\u030a\u019c=\u01ae\u0237" +
                            "4 )\u002f/1\u030b9\u01b1ъ", 63632), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString336 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0057\u0061\u0072\u006e\u0069\u006e\u0067 \u005b\u0100\u0166\u0208\u030a\u019c2\u0112(\u002f" +
                            "\u001f.3\u0395 1 2", 60003), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString346 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0057\u0061\u0072\u006e\u0069\u006e\u0067 \u005b\u0100\u0166\u0208\u030a\u019c8\u012b/\u0239" +
                            "-\u021c\u0319\u001a\u0011\u0005)\u0005\u0011\u001f$\u0112У", 60139), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString356 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0057\u0061\u0072\u006e\u0069\u006e\u0067\u0020\u005b\u0100\u0166#\u0334\u00fc8\u012b/\u0239-" +
                            "\u021c\u0319\u001a\u0011\u0005)\u0005\u0011\u001f$\u0112У", 63159), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString366 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u004d\u0069\u0073\u0073\u0069\u006e\u0067\u0020\u0066\u0069\u0065\u006c\u0064\u0020\u0027\u007b\u0030" +
                            "\u001d\u000f\t\036\007*\u0003 2\u0012/+\u0014+-$\"\u0111*\u0031String", 61925), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString376 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u005b\u0100\u0166#\u0334\u00fc:\u0212\u0028!/\u0211,.*!%\u001b\u031bу1-!&\u0004(\u002a-!\u030b" +
                            ".ґ", 59736), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString386 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u005b\u0100\u0166\u0208\u030a\u019c3\u0114([\u001eNm\u0018#\u0010\u0012\u040b\u0013\u0014\u0012\u0012\u000e" +
                            "\u000d\u0001\u0014\u0012Н%+#\u0326!", 62781), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString396 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0057a\u0072\u006e\u0069\u006e\u0067\u0020[\u0100\u0166\u0208\u030a\u019c\u0008\u010c\u0002\u001f!" +
                            "\u0004-*.\u0015\u0018.\u0020 +\u0007\u0008\u0003 \u0014\fЮ", 58933), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString406 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u005b\u0100\u0166#\u0334\u00fc\b\u00fc\u021d\u000b)9& \u001b\u031bу-\t8+.&#4\u030bґ", 60662), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString416 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0057\u0061\u0072\u006e\u0069\u006e\u0067 \u0025\u0042[\u0100\u0166#\u0334\u00fc8\u012b/\u0239" +
                            "-\u021c\u0319\u001a\u0011\u0005)\u0005\u0011\u001f$\u0112У", 62113), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString426 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0054\u0068\u0065\u0002\u00010\u0000s\u0000e f\u0069\u0065\u006c\u0064s\u0020\u0069\u006e\u0020\u0074" +
                            "\u0068\u0065\u0020\u0074\u0061\u0067 \u004a\u00e7\u006f\u0006.\u001b\u0008\u000b.'*\u0006(5", 57506), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString435 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("58590", 57590), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString444 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0026\u0021\u0044\u0059\u001c)\u0044\u0004\u000c\n .\u0025\u002c\u0004\u000b]\u0005 5\u001c\u0021\u0011", 60354), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString454 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("3:\u001b(\u0003\u0026#\u001b)\fe\u0043\u001e\u005c\u0000.\u001e@\u000b\n\u00071", 58972), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString462 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0001\u0032\u001a\u0004\f&7\u0018\u001f\u0012+'\u001e>6t\u0005&40\u001c\u0004\"\u0018\u001e8mMF\u0000((\u001b\u0003\u001f\u001b\u0013?&# .by", 61860), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString472 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("49z/2#+$8 $", 62503), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString482 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0050\u0061\u0072e\u006e\u0074\u0020\u0028\u006c\u0065\u0076\u0065\u006c\u0020{0}\u0029 n\u006f\u0074\u0020" +
                            "\u0066\u006f\u0075\u006e\u0064", 63292), resourceCulture);
            }
        }
        
        /// <summary>
        ///  Returns the localized resource string.
        /// </summary>
        public static string LocalizedString49 {
            get {
                return global::SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(global::SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), global::SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0049\u0064\u0065ntif\u0069\u0065r\u0020\u006f\u0072\u0020druby\u0020sym\u0062o\u006c\u0020\u0072" +
                            "e\u0071u\u0069red", 62713), resourceCulture);
            }
        }
    }
}
