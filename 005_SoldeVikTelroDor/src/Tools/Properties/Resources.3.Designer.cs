namespace SoldeVik.TelroDor.Tools.Properties {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder-Klasse
    // automatisch generiert.
    // Ein Tool wie ResGen oder Visual Studio hat z. B. eine .ResX-Datei neu generiert oder bearbeitet.
    // Um Änderungen vorzunehmen, bearbeiten Sie bitte die ResX-Datei und führen Sie anschließend ResGen erneut aus.
    // (Aufruf "ResGen mit /str" von der VS-Befehlszeile oder von VS einstellen)
    internal sealed partial class Resources {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource01 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ꚯꙤꜙꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꚫꜱꜷꚨꚫꜳꙪꜹꜢꙶꜷꚮꙤꜻꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵ꙾", 59662), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource02 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ꗬꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꚫꜱꜷꚨꚫꜳꙪꜹꜢꙶꜷꚮꙤꜻꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꗳ", 61517), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource03 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ꜼꜼꜼꙿꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꚫꜱꜷꚨꚫꜳꙪꜹꜢꙶꜷꚮꙤꙺꙻꙿꙿꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵ꙼", 59505), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource04 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ꚫꙶꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꚫꜱꜷꚨꚫꜳꙪꜹꜢꙶꜷꚮꙤꙻꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꜢꜴꚬ", 63106), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource05 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ꚫꙨꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꚫꜱꜷꚨꚫꜳꙪꜹꜢꙶꜷꚮꙤꜱꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꜧꜳ", 59970), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource06 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("꙼ꜹꜶꜸꜳꜲꜼ꙼ꜲꜴꜹꜴꜹꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꚫꜱꜷꚨꚫꜳꙪꜹꜢꙶꜷꚮꙤꙻꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꜥꜶꜲꜳꜲꜥꜶꜵꜱ", 61983), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource07 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ꘟꙤꜙꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꚫꜱꜷꚨꚫꜳꙪꜹꜢꙶꜷꚮꙤꜻꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵ꘰", 58309), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource08 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ꚫꙤꜙꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꚫꜱꜷꚨꚫꜳꙪꜹꜢꙶꜷꚮꙤꜰꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵ꙼", 62428), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource09 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ꘌꜲꙭꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꚫꜱꜷꚨꚫꜳꙪꜹꜢꙶꜷꚮꙤꜻꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꚬꜳꚭ", 58273), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource10 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ꚫꜹꜫꙻꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꚫꜱꜷꚨꚫꜳꙪꜹꜢꙶꜷꚮꙤꙺꙻꙿꙿꙿꜥꜸꙴꙬꜥꜳꙸꙦꙷꚵꜧꜹꜸꜪ", 59480), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource11 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ꙇ꙰꙳ꙷꙭꙸꙺꙿꚸꚭꚳꚬꚬꛇꚬꚭꚬꚫꜱꚫꙴ꙰ꜱ꙼꙰ꚸꙮꙬꚵꙭ", 60763), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource12 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("꜕ꚞꜗꚞꚟ꜕ꚡꜗꜘ", 59388), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource13 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ڱڳڼڳڶڲڿڶ۰", 59058), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource14 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ִֿֿֿ־ֹֽֽ־ֹ־ֽֿܾ", 59541), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource15 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("۶ۿۿۿۿ۵۾۾۾۾۽۽۲۵ۿۿ", 57686), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource16 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ۿۡۿۦۣۧ۲۵۲", 62492), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource17 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ܹܷܷܷܹܷܶܿܿܿܿܺܶܶܶܶܲܲܯܷܷܷܹܷܹܺܿܿܿܿܺܶܶܶܶ", 63449), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource18 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ۿۼۺۻۻۿۿۼۿۺۼۿۺۼۺۺ۽۽۾ۿۺ۽۾ۿۻۿۼۺۺۻۻۿۿ۽۽۾ۿۻ", 63436), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource19 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ܹܷܼܷܼܼܷܹܾܾܾܾܾܷܾܺܿܿܿܿܶܺܵܵܺܺܿܶܿܿܵܵܿܿܿܿܿܶܺܿ", 57366), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource20 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ܻܻܰܵܵܵܵ", 62056), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource21 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ܾܴܹܶܯܾܻܹܶܺܶܲܯܿܯܾܹܾܴܸܷܹܹܸܷܹܾܾܾܶܶܿܶܵܲܶܶ", 61043), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource22 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ܹܾܹܷܹܸܻܾܸܷܾܿܿܶܲܺܿܿܽܲܯܹܸܸܿܺܿܯܾܸܸܾܸܾܷܸܶܺܿܳܺܲܺܿܺܿܿܿܺܿܿܯܾܸܸܸܾܸܷܸܷܸܾܾܻܸܾܸܺܿܿܿܺܲܲܺܿܶܲܺܶܶܯܹܷܸܾܸܾܹܸܾܾܲܺܿܿܺܺܶܶܫܾܿ", 62846), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource23 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ܸܷܹܷܾܷܷܷܹܾܺܿܿܿܿܶܳܵܶܶܵܶܺܿܲ", 60092), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource24 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ܹܸܸܸܷܷܷܸܹܷܴܸܷܸܷܸܸܷܾܾܹܷܾܾܸܹܸܸܸܾܾܾܾܸܷܻܹܷܸܷܾܺܿܿܿܿܶܺܿܲܶܺܿܿܶܺܿܲܶܺܿܵܺܿܺܶܺܺܺܲܿܲܺܺܿܶܲ", 57350), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource25 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ޯޱޭޮސޯ߃ޯޮޯ޹޷ޮޱޭޯ޹ޯޭ޳ޯ޿ޯ߁޹޾޿ߐ߀ޯޱޱޯ޹", 58509), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource26 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ߍࠈ߈߀߈߇ߋߌ", 60779), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource27 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("߳ࠈࠀߊࠁߍࠅߍ", 59308), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource28 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ࠉࠂࠊࠋࠁ߽ࠀࠄࠆࠊࠅࠃࠅࠄ߿ࠃࠆࠇࠋࠅ", 62389), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource29 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ࠀ࡭ࠁࠃࠄࠇࠈ࠯ࠄࠀࠏࠀࠁࠈࠀࠀࡊࠁࠄ࠯ࡼࠈࠆ࠼࠾ࠁࠃࠂࡺࠄࡼࡽࡽࡻࡺ࡯ࠀ", 59806), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource30 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ࡍࡄࡅࡏࡆࡇࡏࡈࡉࡇࡆࡅࡅࠀࠁࡁࡉࡏࡆ࡛ࠇࡕࡁࡁࡗࡘࡉࡏࡆ", 60495), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource31 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ࡔࡏࡎࡢࠈࡋࠊ࡚́ࡏࠋࡅࡈ࠯ࠈࡒࡓࠁࡆࠂࡅࠄࠋࡐࡖౙ߳ࠈࡐ࠯ࡇࡂࡋࡆࡅ࠯ࡔࡍࡅࡏࡆࡇࠋࡻࡎࡏ࠯๬̵̰̰߶࡚ࡓࡓࡕࡖࡇࡍࡄࡋࠊೃࠥࠂࠂࡋࡌࡊࡍࡅࡆ࠯ࡊࡌࠍೃࠥࠂࠂࠀࡌࡐࡐ࠯͔Ε̨̩ͣ̉̏ͬ̓ࠀࡠࡘࡁࡁࡓࡒࡓࡏࡐ", 63071), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource32 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ࡔࡏࡎࡢࠈࡋࠊ࡚́ࡏࠋࡅࡈ࠯ࠈࡒࡓࠁࡆࠂࡅࠄࠋࡐࡖౙ߳ࠈࡐ࠯ࡑࡈࡃ࠯͔Ε̨̩ͣ̉̏ͬ̓ࠀࡠࡘࡁࡁࡓࡒࡓࡏࡐ", 61857), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource33 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ࡍࡄࡅࡏࡆࡇࡏࡈࡉࡇࡆࡅࡅࠀࠁࡆࠂࡅࠄࠋࡐࡖࡖࠋࡉࡉࠀࡖࡏࠈࡗࡆࡄࠈࡗࡆࡄࠈࡗࡆࡄࠈࡅࡖࡏࠈࡐࡇࡉࡕࡕࡆࡔࡔࡔࡁࠋࠛࡼࡎࡏࡗࡇࡗࡃࠆࠁࡏࡆࡈࡔࠌࡍࡏࡇࡈࠋࠎ", 61581), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource34 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61507), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource35 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58786), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource36 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63611), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource37 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 63626), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource38 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 59745), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource39 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 61066), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource40 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("", 58675), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge.
        /// </summary>
        public static string StringResource41 {
            get {
                return SoldeVik.TelroDor.Internal.SingletonHolder3635.GetString(SoldeVik.TelroDor.Internal.ResourceManagerProvider3.GetResourceManager(), SoldeVik.TelroDor.Internal.StringResourceDecoder.Decrypt("ࡋࡄࡇࠉࡆ࡛ࠉࡗࡈࡐࡇࡈࡅࡆࡆ࠯ࡍࡅࡁࠆࡋࡊࡌࠉࡗࠃࠄࡐ࠾࡚ࡖࡍࡁࡖࡈࡏࡔࡔࡔࡂࠌ࡛ࡇࡈࢀࡉࡕࡅࡗࡗࡣࡃࡊ࠯ศৠཽٛఝష̶࡛ͮࡕ๪๯ǺͮǺǺͮǺ͉ͮǺūਵยܼۗ̿๪ૉ๱ҕߥ๪๯ǺͮǺǺͮǺ͉ͮǺͮܽܺۖπਵยܼۗ̿๪ૉෝڝ ຬ۝ݯࠊࠌࠃࠃࠆࠈࠂࠅࠇࠄࠅࠇࠇࠂࠈࠃ", 62712), resourceCulture);
            }
        }
    }
}
