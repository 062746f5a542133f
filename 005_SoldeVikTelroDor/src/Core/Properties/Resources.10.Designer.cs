#pragma warning disable
namespace SoldeVik.TelroDor.Core.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal sealed partial class Resources {
        
        public static string Message1 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Á\u000BÐÛüßŉ\u0099¯óï¿üâ\u009Eñ##â", 60248), resourceCulture);
            }
        }

        public static string Message2 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Á\u000BÐÛüßŉ\u0099¯óï¿üâ\u009Eñ)%õþñ³úÚ", 61086), resourceCulture);
            }
        }

        public static string Message3 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Åÿñåÿé\u008Dù\u00ADâíÿñ)'@", 60471), resourceCulture);
            }
        }

        public static string Message4 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Åÿñåÿé\u008Dù\u00ADâíÿñ+'ôÿØþíúù", 61394), resourceCulture);
            }
        }

        public static string Message5 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u001BÛØåíîÅĕ\u009Cª²¸Ü\u0016¡¤ôåâßåÚòèûû", 63380), resourceCulture);
            }
        }

        public static string Message6 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u001BÒÓþÛçÞÑ\u0089¨¾¤×;Ç¬ÕÏÙ;\u008Aºí", 63355), resourceCulture);
            }
        }

        public static string Message7 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("àîÏè²ú©æë凴ÿ·ý", 58089), resourceCulture);
            }
        }

        public static string Message8 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u0080À¡«Ìø\u0094\u008Aþ·m·µ×·Ó½Ð×Þººôú", 62078), resourceCulture);
            }
        }

        public static string Message9 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u009FÑÍúàõ\u008Cî\u008B¬Æ°Ãæ¥àþ«èÔý°¨è", 59424), resourceCulture);
            }
        }

        public static string Message10 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Ó\u0090ÜÁ´ïöè\u0087£¢Ó°È½é\u008DÍ¶ãá§¡½â³³èîá¿éåôäèé", 61408), resourceCulture);
            }
        }

        public static string Message11 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("¾ÆýùÒÿ\u0095\u008Dè«È\u0099Á\u009C²ñ©Î©¼¾¥ÇÀ®\u0088¼«©«", 58310), resourceCulture);
            }
        }

        public static string Message12 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("È\u0090Ö\u009Cåà\u009C«Îá÷Ü²á·ÂÓáôíÞäÛÄ©ÿ²", 59003), resourceCulture);
            }
        }

        public static string Message13 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("¿\u00A0Ç¡´ïöè\u0087£¢Ó°È½é£Ë°àáòËøò\u009D\u0081¤´°äræ¶ç", 60248), resourceCulture);
            }
        }

        public static string Message14 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("¿\u00A0Ç¤´ïöè\u0087£¢Ó°È½é¦Ë°àáòËøè\u009D\u0081§´°äræ¶ç", 62177), resourceCulture);
            }
        }

        public static string Message15 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Óè\u0090\u009A£çãÞÔÃêÑýÙì³Ã¶äÔýß\u00818", 59343), resourceCulture);
            }
        }

        public static string Message16 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("×\u0094ÓÉ®æêµÅ®ÛÎÙª¨üïø£ÿò£âæ§", 63712), resourceCulture);
            }
        }

        public static string Message17 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Î\u0089ÿÛøûÜé²í¼Ãëé×íâÔÛïÍÔ´ôî÷", 57371), resourceCulture);
            }
        }

        public static string Message18 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 62812), resourceCulture);
            }
        }

        public static string Message19 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ÐýøÐûù\u0095¼¼ì«ñÅÜ¿\u009C°°ìñÈÑÞê¡ÊÆÕÏôáé¨ãíÜð", 59232), resourceCulture);
            }
        }

        public static string Message20 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("¥­íØö÷×¤«¶½áÅÑ®â«¤©«ýÒÆ\u001F´ÉÍÆâ«¯£¬", 57399), resourceCulture);
            }
        }

        public static string Message21 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("×\u0094ä»è\u0086®ä¾ù¡´¨\u0094¡ãÙáåà»dÒÑÜáíÛÙÕý", 61981), resourceCulture);
            }
        }

        public static string Message22 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Ç¨ÞÚ\u00831\u008AçĝÁÊÆÚæíã÷", 61042), resourceCulture);
            }
        }

        public static string Message23 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Ö¿ûçðàó´õÌÕñúñèáº´ðüîÒÛâ¤", 62006), resourceCulture);
            }
        }

        public static string Message24 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Æòîâàïìé¼ú½«Ö\u0081¨", 59736), resourceCulture);
            }
        }

        public static string Message25 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ÑÝ¿Ú÷ä¶÷Æ\u008A¨¶ø¼²î£¶è®þÆÿØüàðí»", 61912), resourceCulture);
            }
        }

        public static string Message26 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Öôà³ØóâóÊÔ¯×¤\u009B¶òô¥Æú¥«Ê¿´±ØÙÕÇÙÜÌÛ¯\u001EÏ¤", 58274), resourceCulture);
            }
        }

        public static string Message27 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Ëü±éðÿõâ¬«ÃïÙÕ¿ö¸¡ªÕöÓÚÑÍÅ·ûÂ_ú¤Ì¾Æ¾Ê¯", 58426), resourceCulture);
            }
        }

        public static string Message28 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ÜçÐ¡Þú¦ôõØ²½ô¤²Ï£¶\u008Aðï¡ó\u0081øå", 59101), resourceCulture);
            }
        }

        public static string Message29 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Ü£Øò\u0094ÍúÜ¿Õ¿ùäÝè¿×¼âì¬äõ", 60170), resourceCulture);
            }
        }

        public static string Message30 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Δ£êù¡ÝÞÎÒ¢÷ßØçáØÔ²£ßÓÞÚß°ÿæ»", 59449), resourceCulture);
            }
        }

        public static string Message31 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ÅÔãàùÐà÷¦Õõá°¢÷àÙ¤ÅÎíÙý¨àæè©ð¯", 59219), resourceCulture);
            }
        }

        public static string Message32 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Ômé\u0089íãÑÜåÛª°£èÙé°ìæÈ\u008EõâçÙò½\u008Fð²", 60584), resourceCulture);
            }
        }

        public static string Message33 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ÊÞÒëòÙ®Ø\u008Eçü«£¬ÿ¥Í\u0081Ë©çä÷¡ñ\u009A", 57989), resourceCulture);
            }
        }

        public static string Message34 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Ü£Øð½ë¦èö®ò¤Öº¢¬Á¢´¼¤ÓÏÕÏàõ÷", 58092), resourceCulture);
            }
        }

        public static string Message35 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Øë\u0089×¦ú°¾¦¨ÔvòåÍÍ\u0099ôðîæìóÍ§Ú÷ôìýþá", 61361), resourceCulture);
            }
        }

        public static string Message36 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Ñ÷±±ß²«½­¡áª¢¯ďÿ®¼ü§°ÎÛ¿¼", 57755), resourceCulture);
            }
        }

        public static string Message37 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ôµñãü÷\u009Cë¨®ïø£ô½¿³à¾ãâíÙÐåøç\u00816þ", 58399), resourceCulture);
            }
        }

        public static string Message38 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ôµñãü÷\u009Cë¨®ïø£ô½¿³à¾ãâíÙÐåøç\u00816éê¨ëÙ±õþè§õØó®ê\u0081", 60220), resourceCulture);
            }
        }

        public static string Message39 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Óâßé¸ùÿü­¦èÃ£óæ¤ö¦  úõ", 57406), resourceCulture);
            }
        }

        public static string Message40 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("è\u008D×ÞäÞ\u0080âñÛîìØêç£ù÷úð»·³ýûÎ÷ØÝñÜíØùè×è¸ÁÀ¶è¬¸·¹±", 62195), resourceCulture);
            }
        }

        public static string Message41 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("\u008AÛêÔÝϺ\u0096½Ã§¬£³ÿ)0ú·½)¿¼®Å©¸", 63156), resourceCulture);
            }
        }

        public static string Message42 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("¬¿¢³ÿ)SüûõöñêÜø÷¦ñøÍ°ìÙ", 61382), resourceCulture);
            }
        }

        public static string Message43 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceSource.GetManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("Ö÷Ù¼óÖñÔÅúÏü«Ü®³º±¿Ø´¾[ÎâãÝØØÚÃÝÆÉ½£\u009DâÍºØ¤", 58476), resourceCulture);
            }
        }
    }
}
