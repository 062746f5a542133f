/*
 * Maps each DisplayColor value to a fixed ArgbColor, built once in a static constructor and handed
 * out as a dictionary. ArgbColor is a red, green, blue and alpha holder whose setters are private.
 * It can only be made through its Create factory, which makes colors fully opaque unless told
 * otherwise.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class ColorPalette
{
  public static readonly string Name;
  private static readonly IDictionary<DisplayColor, ArgbColor> _garminColors;
  public static IDictionary<DisplayColor, ArgbColor> Colors { get => _garminColors; }

  /// <summary>
  /// Holds seventeen entries, one for each listed DisplayColor. Transparent is the only entry given
  /// alpha 0, and every other entry takes the default 0xFF.
  /// </summary>
  static ColorPalette()
  {
    Name = "DisplayColor"; // not localized
    Dictionary<DisplayColor, ArgbColor> dict = new()
    {
      { DisplayColor.Black,       ArgbColor.Create(0, 0, 0) },
      { DisplayColor.DarkRed,     ArgbColor.Create(96, 0, 0) },
      { DisplayColor.DarkGreen,   ArgbColor.Create(0, 96, 0) },
      { DisplayColor.DarkYellow,  ArgbColor.Create(128, 128, 0) },
      { DisplayColor.DarkBlue,    ArgbColor.Create(0, 0, 96) },
      { DisplayColor.DarkMagenta, ArgbColor.Create(96, 0, 96) },
      { DisplayColor.DarkCyan,    ArgbColor.Create(0, 128, 128) },
      { DisplayColor.LightGray,   ArgbColor.Create(192, 192, 192) },
      { DisplayColor.DarkGray,    ArgbColor.Create(96, 96, 96) },
      { DisplayColor.Red,         ArgbColor.Create(255, 0, 0) },
      { DisplayColor.Green,       ArgbColor.Create(0, 255, 0) },
      { DisplayColor.Yellow,      ArgbColor.Create(240, 240, 0) },
      { DisplayColor.Blue,        ArgbColor.Create(64, 64, 255) },
      { DisplayColor.Magenta,     ArgbColor.Create(254, 1, 254) },
      { DisplayColor.Cyan,        ArgbColor.Create(0, 255, 255) },
      { DisplayColor.White,       ArgbColor.Create(255, 255, 255) },
      { DisplayColor.Transparent, ArgbColor.Create(0, 0, 0, 0) }
    };
    // The Colors getter returns this same dictionary object on every call, so all callers share
    // one instance.
    _garminColors = dict;
  }
}

// Color support class
internal sealed class ArgbColor
{
  private byte _red;
  private byte _green;
  private byte _blue;
  private byte _alpha;

  /// <summary>
  /// This constructor is private, so every instance comes from Create.
  /// </summary>
  private ArgbColor()
  { }

  public byte Red { get => _red; private set => _red = value; }

  public byte Green { get => _green; private set => _green = value; }

  public byte Blue { get => _blue; private set => _blue = value; }

  public byte Alpha { get => _alpha; private set => _alpha = value; }

  /// <summary>
  /// Alpha defaults to 0xFF, so Create(255, 0, 0) gives opaque red with Alpha 255. Passing 0 as the
  /// fourth argument gives a fully transparent color, as the Transparent entry does.
  /// </summary>
  public static ArgbColor Create(byte red, byte green, byte blue, byte alpha = 0xFF)
  {
    ArgbColor color = new();
    color.Alpha = alpha;
    color.Red = red;
    color.Green = green;
    color.Blue = blue;
    return color;
  }
}
