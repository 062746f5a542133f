using System;
using System.Linq;
using System.Security;

namespace SoldeVik.GPX
{
    /// <summary>
    /// enum to determine the equivalent feature types of GPX features as output features.
    /// </summary>
    internal enum GpxFeatureType
    {
        WayPoint = 0,
        Route,
        RoutePoint,
        Track,
        TrackPoint
    }

    /// <summary>
    /// COLOR NUMBER NAME
    /// 0 <BLACK >  Black
    /// 1 < DARK_RED > Dark Red
    /// 2 < DARK_GREEN > Dark Green
    /// 3 < DARK_YELLOW > Dark Yellow
    /// 4 < DARK_BLUE > Dark Blue
    /// 5 < DARK_MAGENTA > Dark Magenta
    /// 6 < DARK_CYAN > Dark Cyan
    /// 7 < LIGHT_GRAY> Light Gray
    /// 8 < DARK_GRAY > Dark Gray
    /// 9 < RED > Red
    /// 10<GREEN> Green
    /// 11<YELLOW> Yellow
    /// 12<BLUE> Blue
    /// 13<MAGENTA> Magenta
    /// 14<CYAN> Cyan
    /// 15<WHITE> White
    /// 16<TRANSPARENT> Transparent
    /// from http://www8.garmin.com/support/faq/show_answer.jsp?question_id=1903629&p_accessory_id=10316,44&p_site_category_id=1
    /// </summary>
    [Serializable]
    public enum DisplayColor
    {
        Black = 0,
        DarkRed = 1,
        DarkGreen = 2,
        DarkYellow = 3,
        DarkBlue = 4,
        DarkMagenta = 5,
        DarkCyan = 6,
        LightGray = 7,
        DarkGray = 8,
        Red = 9,
        Green = 10,
        Yellow = 11,
        Blue = 12,
        Magenta = 13,
        Cyan = 14,
        White = 15,
        Transparent = 16
    }

    [Serializable]
    public enum FixType
    {
        None,
        TwoDimensional,
        ThreeDimensional,
        DGPS,
        PPS
    }
}
