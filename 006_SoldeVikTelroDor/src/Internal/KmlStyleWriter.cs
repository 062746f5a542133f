/*
 * Builds the KML style entries for an export and keeps them in a dictionary keyed by style id.
 * Initialize must run first: it creates the two symbol registries, the opacity, and the shared
 * balloon, label and highlight styles, then adds one default style. After that, each ResolveSymbol
 * call turns a CIM symbol into a style and returns its key, or null. Each stored entry is either a
 * plain style or a style map that pairs the normal style with a highlight style. styleCount holds
 * the number of stored symbol styles and is passed to the registries as their offset.
 */
using System.Linq;
using System.Collections.Generic;
using SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class KmlStyleWriter
    {
        private const string DefaultStyleFormat = "defaultStyle{0}";

        private const string SelectionStyleName = "selectionStyle";

        private const string StyleFormat = "style{0}";

        private const string SelectionStyleFormat = "selectionStyle{0}";

        /// <summary>
        /// Alpha value handed to every line, polygon and label conversion; it stays 0 when
        /// Initialize gets no style settings.
        /// </summary>
        private byte opacity;

        private readonly ItemSource itemSource;

        /// <summary>
        /// Counts only the symbol styles that ResolveSymbol stores, not the default style.
        /// </summary>
        private int styleCount;

        private BalloonStyle balloonStyle;

        private LabelStyle labelStyle;

        /// <summary>
        /// Shared highlight style from the settings; when set, ResolveSymbol uses it instead of
        /// building a colored highlight.
        /// </summary>
        private StyleDefinition highlightStyle;

        internal SymbolReferenceRegistry PrimaryStyle { get; private set; }

        internal SymbolReferenceRegistry SecondaryStyle { get; private set; }

        internal Dictionary<string, StyleSelector> Styles => styles;

        private readonly XslTransformer xslTransformer = bqy.qcw();
        private readonly Dictionary<string, StyleSelector> styles = bqz.qcy();
        /// <summary>
        /// Starts at -1 so the first default style gets index 0.
        /// </summary>
        private int styleIndex = -1;
        private readonly SymbolRenderer symbolRenderer = bra.qda();

        internal KmlStyleWriter(ItemSource itemSource)
        {
            this.itemSource = itemSource;
        }

        internal static CIMSymbol RendererToSymbol(CIMRepresentationRenderer renderer)
        {
            return null;
        }

        internal void Initialize(StyleSettings settings, Schema schema, LabelSettings labelSettings)
        {
            // Both registries take the current styleCount as offset, so keys made after a later
            // Initialize continue the earlier numbering.
            PrimaryStyle = brb.qdc(StringDecoder.Decode("", 59352), styleCount);
            SecondaryStyle = brb.qdc(StringDecoder.Decode("", 58122), styleCount);
            opacity = settings == null ? (byte)0 : brf.qdk(bre.qdi(settings));
            var balloon = brg.qdm();
            bri.qdq(balloon, brh.qdo(xslTransformer, schema));
            balloonStyle = balloon;
            // There are three label cases: label-by-layer builds a style from the settings, other
            // non-null settings give no label style, and null settings give the hidden style built
            // below.
            var labelByLayer = labelSettings != null && SingletonHolder440.puk(labelSettings) == KmlLabelType.LABEL_BY_LAYER;
            if (labelByLayer)
            {
                labelStyle = CreateLabelStyle(labelSettings, opacity);
            }
            else if (labelSettings != null)
            {
                labelStyle = null;
            }
            else
            {
                // The four color calls and the 0 float below are the only values set on this label
                // style.
                var hiddenLabel = brj.qds();
                var color = brk.qdu();
                brl.qdw(color, 0);
                brm.qdy(color, 255);
                brn.qea(color, 255);
                bro.qec(color, 255);
                brp.qee(hiddenLabel, color);
                brq.qeg(hiddenLabel, new float?(0f));
                labelStyle = hiddenLabel;
            }
            highlightStyle = (settings == null) ? null : CreateHighlightStyle(settings);
            if (highlightStyle != null)
            {
                // The highlight style gets the same balloon and label as normal styles, so both
                // states of a style map look alike apart from the symbol.
                brt.qem(highlightStyle, balloonStyle);
                SingletonHolder249.pfr(highlightStyle, labelStyle);
            }
            AddDefaultStyle();
        }

        private void AddDefaultStyle()
        {
            // Each call advances the index, so calling Initialize again adds a new default entry
            // instead of replacing the old one.
            styleIndex++;
            var style = SingletonHolder215.pdb();
            brt.qem(style, balloonStyle);
            SingletonHolder249.pfr(style, labelStyle);
            var selector = CreateStyleSelector(FormatStyleIndex(), style, highlightStyle);
            bry.qew(Styles, SingletonHolder045.opy(selector), selector);
        }

        public string FormatStyleIndex() => brz.qey("LVL-", styleIndex);

        public string ResolveSymbol(CIMColor color, CIMSymbol symbol)
        {
            var reference = bsb.qfc(PrimaryStyle, symbol);
            var style = CreateStyle(reference);
            // The style is stored only if at least one of these three parts is set; otherwise
            // nothing is registered and styleCount does not change.
            if (SingletonHolder222.pdp(style) != null || SingletonHolder229.ped(style) != null || SingletonHolder210.pcr(style) != null)
            {
                bsd.qfg(PrimaryStyle, reference);
                brt.qem(style, balloonStyle);
                SingletonHolder249.pfr(style, labelStyle);
                // The shared highlight wins; a colored highlight is built only when no shared one
                // exists, and may itself be null.
                var highlight = highlightStyle ?? CreateColoredStyle(color, symbol);
                if (highlight != null)
                {
                    brt.qem(highlight, balloonStyle);
                    SingletonHolder249.pfr(highlight, labelStyle);
                }
                var selector = CreateStyleSelector(bsg.qfm(reference), style, highlight);
                bry.qew(Styles, SingletonHolder045.opy(selector), selector);
                styleCount++;
            }
            // The key is returned even when the style was not stored, so the caller can get a key
            // that has no entry in Styles.
            return reference is null ? (string)null : bsg.qfm(reference);
        }

        private LabelStyle CreateLabelStyle(LabelSettings settings, byte alpha)
        {
            if (!bsh.qfo(settings))
            {
                // When the check on the settings fails, the result is a label style with no text
                // symbol, made with the given alpha.
                return bsi.qfq(null, alpha);
            }
            var labelClasses = bsj.qfs(settings);
            if (labelClasses is { } && labelClasses.Length != 0)
            {
                // Uses the first label class that passes the check; if none does, null goes
                // through, and CreateLabelClassLayer then builds a style with no text symbol.
                return CreateLabelClassLayer(labelClasses.FirstOrDefault(labelClass => bqu.qco(labelClass)));
            }
            return null;
        }

        private StyleDefinition CreateHighlightStyle(StyleSettings settings)
        {
            if (!bsl.qfw(settings))
            {
                return null;
            }
            var symbolReference = bsm.qfy(settings);
            var symbol = symbolReference is null ? null : bsn.qga(symbolReference);
            if (symbol is null)
            {
                return null;
            }
            // The highlight reference uses a fixed key and is never added to a registry, so it
            // does not take part in key numbering.
            var reference = bso.qgc(symbol, "#_#_");
            return CreateStyle(reference);
        }

        private StyleDefinition CreateColoredStyle(CIMColor color, CIMSymbol symbol)
        {
            if (bsp.qge(color, null))
            {
                // The color is applied to the same symbol object that was passed in, and the
                // result is then registered in the secondary registry.
                var coloredSymbol = ApplyColor(symbol, color);
                var reference = bsb.qfc(SecondaryStyle, coloredSymbol);
                bsd.qfg(SecondaryStyle, reference);
                return CreateStyle(reference);
            }
            return null;
        }

        private static CIMSymbol ApplyColor(CIMSymbol symbol, CIMColor color)
        {
            bss.qgk(symbol, color);
            return symbol;
        }

        private static StyleSelector CreateStyleSelector(string id, StyleDefinition normal, StyleDefinition highlight)
        {
            // With no highlight, the normal style itself becomes the entry, carrying the id.
            if (highlight == null)
            {
                bsu.qgo(normal, id);
                return normal;
            }
            // With a highlight, the entry is a style map with exactly two pairs: Normal, then
            // Highlight.
            var styleMap = bst.qgm();
            bsu.qgo(styleMap, id);
            var normalPair = bsw.qgs();
            bsx.qgu(normalPair, StyleMap.StyleMapKey.Normal);
            bsy.qgw(normalPair, normal);
            var highlightPair = bsw.qgs();
            bsx.qgu(highlightPair, StyleMap.StyleMapKey.Highlight);
            bsy.qgw(highlightPair, highlight);
            var pairs = bsv.qgq();
            pairs.Add(normalPair);
            pairs.Add(highlightPair);
            bsz.qgy(styleMap, pairs);
            return styleMap;
        }

        private StyleDefinition CreateStyle(SymbolReferenceRegistry.SymbolReference reference)
        {
            var style = SingletonHolder215.pdb();
            var symbol = bta.qha(reference);
            // A text symbol is swapped for the symbol returned by the conversion call; every other
            // symbol is used as it is.
            var textSymbol = bta.qha(reference) as CIMTextSymbol;
            if (textSymbol != null)
            {
                symbol = btb.qhc(textSymbol);
            }
            // Line symbols set one part and polygon symbols set two; the multi-layer check below
            // is separate, so a line or polygon symbol can also get an icon.
            if (symbol is CIMLineSymbol lineSymbol)
            {
                SingletonHolder225.pdv(style, btc.qhe(lineSymbol, opacity));
            }
            else if (symbol is CIMPolygonSymbol polygonSymbol)
            {
                SingletonHolder225.pdv(style, btd.qhg(polygonSymbol, opacity));
                SingletonHolder232.pej(style, bte.qhi(polygonSymbol, opacity));
            }
            // An icon is added only when at least one symbol layer is a marker.
            if (symbol is CIMMultiLayerSymbol multiLayerSymbol && btf.qhk(multiLayerSymbol).Any(layer => layer is CIMMarker))
            {
                SingletonHolder216.pdd(style, CreateIconStyle(symbol, bsg.qfm(reference)));
            }
            return style;
        }

        private IconStyle CreateIconStyle(CIMSymbol symbol, string key)
        {
            // The icon file name is the reference key followed by a fixed suffix, so each
            // registered key gets its own file.
            var fileName = StringJoiner.Concat(key, "マーカー");
            var folder = bth.qho(itemSource);
            var filePath = PathJoiner.Join(folder, fileName);
            var size = btj.qhs(symbolRenderer, symbol, filePath);
            var relativeFolder = btk.qhu(folder);
            var iconStyle = SingletonHolder444.pus();
            SingletonHolder445.puu(iconStyle, new float?((float)btl.qhw(size)));
            var icon = btm.qhy();
            // The renderer writes to the full path under the folder, while the icon link joins the
            // relative folder with the same file name.
            btn.qia(icon, PathJoiner.Join(relativeFolder, fileName));
            bto.qic(iconStyle, icon);
            return iconStyle;
        }

        /// <summary>
        /// Uses the opacity field, not a passed alpha; a null class, or one that fails the check,
        /// gives a label style with no text symbol.
        /// </summary>
        internal LabelStyle CreateLabelClassLayer(CIMLabelClass labelClass) => bsi.qfq(labelClass != null && bqu.qco(labelClass) ? bsn.qga(SingletonHolder483.pxs(labelClass)) as CIMTextSymbol : null, opacity);
    }
}
