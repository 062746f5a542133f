namespace SoldeVik.TelroDor.UI.Properties {
    using SoldeVik.TelroDor.Internal;

    public partial class Resources {
        
        public static string XtAddXYZOptionsPage_DisplayName {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݘࣟ౐ޱ౽෼݌୏൒ࠟ፛ሾஔ֪֔", 60607), resourceCulture);
            }
        }
        
        public static string XtAggregate_GroupByFields_Description {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݢ୺ఃۨۓ፛ීౌݾ೰֦ᐒ࠲ঝேܗຜ൏๷ॽ୥෩ᔆൢ֡௻ᆿᔠԡ૭ߦගᜠࡢ୚ԩ።຅૲ᆕԠൾ೥ܰჼ௘ൺࠃࠂೃᘧ֕୘൵ࡇ૬ᜩ඀ᔦᖬࡹ૦ಯྱ኶කᘒ൲ʀ", 63375), resourceCulture);
            }
        }
        
        public static string XtAggregate_GroupByFields_Watermark {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݢ୺ఃۨۓ፛ීౌݾ೰֦ᐒᒠ૜ຜᔡԠൾ൙ྐྵԬ᛬ݳᘣԬۼᎦ῍಴à", 63556), resourceCulture);
            }
        }
        
        public static string XtAggregationControl_ColumnHeaderTooltip_AVG {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݟ౏ݙݘ౏ૢ඙౗૒֪֔", 59659), resourceCulture);
            }
        }
        
        public static string XtAggregationControl_ColumnHeaderTooltip_COUNT {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݣ௓ᜫ࡮̎ᚬ૭Ԡݕᒜݘᚘݗᕫԩ఺", 57766), resourceCulture);
            }
        }
        
        public static string XtAggregationControl_ColumnHeaderTooltip_FIRST {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݫཛྷݘౠፏቈమࠬݘᖀ᙭ᗺԬ૜ຜᔡԠࡿӢǤ", 63656), resourceCulture);
            }
        }
        
        public static string XtAggregationControl_ColumnHeaderTooltip_LAST {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݪ൷಴ೳݘఖకቈమࠬݘᖀ᙭ᗺԬ૜ຜᔡԠࡿӢǤ", 62333), resourceCulture);
            }
        }
        
        public static string XtAggregationControl_ColumnHeaderTooltip_MAX {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݩൿݩی஋ݗඔݘ୶݁ᖀ᙭ᗺԬ૜ຜᔡԠࡿӢǤ", 62179), resourceCulture);
            }
        }
        
        public static string XtAggregationControl_ColumnHeaderTooltip_MIN {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݨࠃݗྞታݘ୶݁ᖀ᙭ᗺԬ૜ຜᔡԠࡿӢǤ", 58760), resourceCulture);
            }
        }
        
        public static string XtAggregationControl_ColumnHeaderTooltip_STDEV {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݭཟྷݝࠜݘఖకᕜݗᓜᗝᐈԡۖᇚ઄ݜᔮඩূ܋ݙඔݘᑄԬ૜ຜᔡԠࡿӢǤ", 63334), resourceCulture);
            }
        }
        
        public static string XtAggregationControl_ColumnHeaderTooltip_SUM {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݯࠔݘᙯཋඔݘᑄԬ૜ຜᔡԠࡿӢǤ", 61294), resourceCulture);
            }
        }
        
        public static string XtAggregationControl_ColumnHeaderTooltip_VAR {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݯཇݢྮݘᆛݗᘛᑄԬܤۉݷޡԠࡿӢǤ", 61381), resourceCulture);
            }
        }
        
        public static string XtAggregationControl_ColumnsFiltersLabel {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݳڏྛ୚థ൫භแᐔᑦ༘֙އਘۓ৸֣", 59752), resourceCulture);
            }
        }
        
        public static string XtAggregationControl_FieldsControl_Label {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݲཎ౐ඵ౐ޢᒩ࠹ᗿࠐ߄ਘۓ৸֣", 62894), resourceCulture);
            }
        }
        
        public static string XtButtonListOptions_ScreenshotToClipboard {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݤۆ૓૸݅ݗݘߍఔཱྀٻᙠߠྶޠֈӑ۞୓ඒᖐ৷ӭݓݘᙡᖜࠁ૚ێ", 58796), resourceCulture);
            }
        }
        
        public static string XtButtonListOptions_ScreenshotToFile {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݤۆ૓૸݅ݗݘ౐൘ᚏ១ӥᑭᑭݙᕠۊளۤ૬ݽྋ࡞۠ᘟᗹӄ", 58321), resourceCulture);
            }
        }
        
        public static string XtCalculateGeometryOptionsPage_DisplayName {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݹঽྨౖސక๑ԩݘࡴձ", 62454), resourceCulture);
            }
        }
        
        public static string XtConvertGridToContoursDefinitionPage_ContourValues {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݭᑇീ૭ԩٻۖࠔቈᚉૡᖬ௸֣", 57848), resourceCulture);
            }
        }
        
        public static string XtConvertGridToContoursDefinitionPage_InputHeightRange {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݣۓᖬ௬ٻߏݗݘ୶፛ᖬ௸", 57408), resourceCulture);
            }
        }
        
        public static string XtConvertGridToContoursDefinitionPage_MaxContourValue {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݜᑈ᚜ዚۅԎঽ݊ݙਘۓ৸֣", 61919), resourceCulture);
            }
        }
        
        public static string XtConvertGridToContoursDefinitionPage_MinContourValue {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݝ݅᚜ዚۅԎঽ݊ݙਘۓ৸֣", 62590), resourceCulture);
            }
        }
        
        public static string XtConvertGridToContoursDefinitionPage_TotalContourValues {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݟᕺݣۓᖬ௬ٻᒜ૜࠲༜୍֬ᗝ೩ւໜ", 58696), resourceCulture);
            }
        }
        
        public static string XtConvertGridToContoursDefinitionPage_ZMax {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݣۓᖬۉګᔚ࠷ᓹᗸӢǥ", 61245), resourceCulture);
            }
        }
        
        public static string XtConvertGridToContoursDefinitionPage_ZMin {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݣۓᖬݣۓᖬӢǥ", 60642), resourceCulture);
            }
        }
        
        public static string XtConvexHullLodPage_ConvexHull {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("᛹໶ᐐࠟᎤ૭ԩԬݘݣۓᖬԬᙰқ", 59571), resourceCulture);
            }
        }
        
        public static string XtConvexHullLodPage_DetailedHull {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݫᑊᘗ₱ઔྋ௸֣", 60003), resourceCulture);
            }
        }
        
        public static string XtConvexHullLodPage_Level {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("؊౉฿ᓦᕖᒫݙܢඍᖭᘹ࠰᚜ᖑൺݘกᑑ៎ཛྷۨ܂֎֪", 62853), resourceCulture);
            }
        }
        
        public static string XtCustomizeDialog_ApplyOnArcMapRestart {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݬڙቂݘߊӦᖀৎݘᗝԬߧཛྷԬᆘԲߨවԨᖚ콑൷බǤ", 63036), resourceCulture);
            }
        }
        
        public static string XtCustomizeDialog_ApplyOnOpenOrNewDocument {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݲڙቂݘߊӦᖀ᙮ЀݲକᆘԲ૬ݽྋݟᕺݬᖉԬ૦ᕣӢ৫ᕣഏຊပݲᖀݗതݘᗝӢ૬ݽྋऀଙིᖉԬݾ೰֦ᐒӑۖ৹ᗝူෂ௬ߊӦᖀǤ", 59787), resourceCulture);
            }
        }
        
        public static string XtCustomizeDialog_FindToolWatermark {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݧޖاݘୟ๴ޕჀᚃ೰ᙤᗽޚീؠ౬", 63589), resourceCulture);
            }
        }
        
        public static string XtCustomizeDialog_GeneralGroupDescription {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݯԲ൷බᕜൿආᕫᚃݗඔ᛬֎ֳᒭᘐୖݣऀଙྡྷݘඍᎳೳݜ࠴௿᠁ᐔँᑦ᛿་၉", 60579), resourceCulture);
            }
        }
        
        public static string XtCustomizeDialog_GeneralGroupName {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ٽݜफরᗽ൏ܱݟᚉ࠲ࠐǤ", 61486), resourceCulture);
            }
        }
        
        public static string XtCustomizeDialog_ResetAll {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ಯஆݘᖀԬݳݘǤ", 59321), resourceCulture);
            }
        }
        
        public static string XtCustomizeDialog_ResetAll_Caption {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݣۓᖬۉګᔚݵݸྶ࠲ݝࠜݘຼౘᙴā࠲༜֬ቿ౮ޖ֨֎֪", 63142), resourceCulture);
            }
        }
        
        public static string XtCustomizeDialogTitle {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݣۓᖬۉګᔚݵݸྶیۖࠏቈྛൌᜠޤǤ", 61844), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_DatasetAlreadyExists_Error {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ޏޤࠀไྎݣܳ৸᛬ᕕԬᕫԬ", 59191), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_DatasetAlreadyExists_Warning {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ܤଦ඾ௐ൐ܯཞࠜݤ౻಺ݜےǯݠକآྀׄᕚൌ༜ᗁக๲ܤၮǤ", 63658), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_DatasetNameChanged {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ݴ൘໫řૡ՟וڨౘݕ஭ޔጿԬᜫݫޖ౐ीǤ", 61887), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_NoRecords {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("ܤܢͷݘԡϢҭᎳೳ৸ীڣޛԧഛ൏โݘଌኼՖᖜǡћङᎳೳԬݳݘǤ", 62304), resourceCulture);
            }
        }
        
        public static string XtDataSourceSelector_QuickLinks_Catalog {
            get {
                return SingletonHolder3635.GetString(SharedHolder325.GetResourceManager(), StringResourceDecoder.Decrypt("מԠڎϣࠛ֕ޗӳǤ", 61104), resourceCulture);
            }
        }
    }
}
