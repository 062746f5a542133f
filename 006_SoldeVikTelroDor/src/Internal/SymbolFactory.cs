/*
 * Turns KML style objects into CIM symbols: icon styles into point symbols, line styles into line
 * symbols, poly and line styles into polygon symbols, and label styles into text symbols. The
 * internal Create methods build their symbol layers through the private helpers and wrap them
 * using the shared CimContext.Instance. A missing style color is replaced by a fallback color. A
 * point symbol still comes back null when no color results, and a text symbol comes back null when
 * its size fails the epsilon check. ScaleToPoints converts line widths using a resolution value,
 * and ApplyBackground adds a fill to an existing text symbol.
 */
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data.Exceptions;
using log4net;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SymbolFactory
    {
        private static CIMPictureMarker CreatePictureMarker(IconStyle iconStyle, PictureMarkerFactory markerFactory)
        {
            // The nullable scale and heading are each resolved through a call taking a ref
            // argument; scale gets 1 as its second argument.
            float? scale = SingletonHolder313.pkp(iconStyle);
            float size = SingletonHolder314.pkr(ref scale, 1f);
            float? heading = SingletonHolder315.pkt(iconStyle);
            float rotation = SingletonHolder316.pkv(ref heading);
            ColorStyle.Color color = SingletonHolder317.pkx(iconStyle);
            // Color falls back once; if the fallback is also null, the whole point symbol is
            // dropped.
            if (color == null)
            {
                color = SingletonHolder318.pkz();
            }
            if (color == null)
            {
                return null;
            }
            CIMColor cimColor = SingletonHolder319.plb(color, false, false);
            Icon icon = SingletonHolder320.pld(iconStyle);
            // Without an icon the marker is built from size alone, so rotation and color are not
            // applied.
            if (icon == null)
            {
                return SingletonHolder233.pel(markerFactory, size);
            }
            return SingletonHolder322.plh(markerFactory, SingletonHolder321.plf(icon), size, rotation, cimColor);
        }

        private static CIMSolidStroke CreateSolidStroke(LineStyle lineStyle)
        {
            ColorStyle.Color color = SingletonHolder317.pkx(lineStyle);
            if (color == null)
            {
                color = SingletonHolder318.pkz();
            }
            // Line and fill colors use the flags true, false, while point colors use false, false
            // and text colors use false, true.
            CIMColor cimColor = SingletonHolder319.plb(color, true, false);
            float? width = SingletonHolder323.plj(lineStyle);
            float lineWidth = SingletonHolder314.pkr(ref width, 1f);
            // Width resolves with 1 as its second argument and goes through ScaleToPoints before
            // the stroke is made; the as cast gives null if the result is not a CIMSolidStroke.
            return SingletonHolder324.pll(CimContext.Instance, cimColor, ScaleToPoints(lineWidth)) as CIMSolidStroke;
        }

        private static CIMFill CreateFill(PolyStyle polyStyle)
        {
            ColorStyle.Color color = SingletonHolder317.pkx(polyStyle);
            if (color == null)
            {
                color = SingletonHolder318.pkz();
            }
            CIMColor cimColor = SingletonHolder319.plb(color, true, false);
            return SingletonHolder237.pet(CimContext.Instance, cimColor);
        }

        internal static CIMPointSymbol CreatePointSymbol(IconStyle iconStyle, PictureMarkerFactory markerFactory)
        {
            FileWriter.oep(iconStyle, StringDecoder.Decode("", 62885));
            CIMPictureMarker marker = CreatePictureMarker(iconStyle, markerFactory);
            // A null marker, meaning no color was available, makes the whole point symbol null.
            if (marker == null)
            {
                return null;
            }
            return SingletonHolder234.pen(CimContext.Instance, marker);
        }

        internal static CIMLineSymbol CreateLineSymbol(LineStyle lineStyle)
        {
            FileWriter.oep(lineStyle, StringDecoder.Decode("", 62713));
            return SingletonHolder327.plr(CimContext.Instance, CreateSolidStroke(lineStyle));
        }

        internal static CIMPolygonSymbol CreatePolygonSymbol(PolyStyle polyStyle, LineStyle lineStyle)
        {
            // With no polyStyle the symbol has no fill; with no lineStyle the stroke comes from a
            // separate call instead of CreateSolidStroke.
            CIMFill fill = polyStyle != null ? CreateFill(polyStyle) : null;
            CIMStroke stroke = lineStyle != null ? CreateSolidStroke(lineStyle) : SingletonHolder329.plv(CimContext.Instance);
            return SingletonHolder239.pex(CimContext.Instance, fill, stroke);
        }

        internal static CIMTextSymbol CreateTextSymbol(LabelStyle labelStyle)
        {
            FileWriter.oep(labelStyle, StringDecoder.Decode("", 60459));
            ColorStyle.Color color = SingletonHolder317.pkx(labelStyle);
            if (color == null)
            {
                color = SingletonHolder318.pkz();
            }
            CIMColor cimColor = SingletonHolder319.plb(color, false, true);
            float? scale = SingletonHolder330.plx(labelStyle);
            float size = SingletonHolder314.pkr(ref scale, 1f);
            // When the checked size is below float.Epsilon, no text symbol is built and null is
            // returned.
            if (SingletonHolder331.plz(size - 0f) < float.Epsilon)
            {
                return null;
            }
            // Text size is ten times the scale, so a scale of 1.5 gives 15.
            return SingletonHolder280.pib(CimContext.Instance, cimColor, 10f * size);
        }

        internal static double ScaleToPoints(double value)
        {
            float resolution = SingletonHolder332.pmb();
            // Worked example: with a resolution of 96 the factor is 0.75, so a value of 2 becomes
            // 1.5 before the final call with 0.01; a resolution of 0 makes this float division
            // give infinity rather than throw.
            float factor = 72f / resolution;
            double points = value * factor;
            return SingletonHolder333.pmd(0.01, points);
        }

        internal static void ApplyBackground(CIMTextSymbol textSymbol)
        {
            // The background color has three zero components and a fourth argument taken from the
            // text symbol; that color becomes a single fill layer, which is composed into a
            // polygon symbol and passed along with textSymbol.
            CIMRGBColor color = SingletonHolder235.pep(ColorSource.Instance, 0d, 0d, 0d, SingletonHolder335.pmh(SingletonHolder334.pmf(textSymbol)));
            CIMFill fill = SingletonHolder237.pet(CimContext.Instance, color);
            SingletonHolder336.pmj(textSymbol, CimContext.Instance.Compose<CIMPolygonSymbol>(new CIMSymbolLayer[] { fill }));
        }
    }
}
