/*
 * Base classes for gallery entries: the generic one creates a command of type T, fills text, icon,
 * tooltip and group from it, and runs it when Click forwards to OnClick. All entries share one
 * foreground brush, picked from the application theme on first read.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.ArcGISPro.Galleries.Items.Base;

public abstract class BaseGalleryItem : GalleryItem
{
    protected abstract void OnClick();

    /// <summary>
    /// Static, so it is shared by every gallery item of every T; once set, it is reused for all
    /// later reads.
    /// </summary>
    private static Brush cachedForeground;

    /// <summary>
    /// The string cast selects the imagePath overload of the base constructor, since a bare null
    /// would match both the object and the string overloads.
    /// </summary>
    protected BaseGalleryItem() : base("", (string)null) { }
    protected BaseGalleryItem(string text, object icon = null, string tooltip = "", string group = "") : base(text, icon, tooltip, group) { }
    protected BaseGalleryItem(string text, string imagePath = "", string tooltip = "", string group = "") : base(text, imagePath, tooltip, group) { }

    public void Click()
    {
        OnClick();
    }

    public Brush ForegroundColor
    {
        get
        {
            Brush brush = cachedForeground;

            // Dark theme gets a colour parsed from a decoded string, and Default gets the system
            // control text colour; any other theme leaves the field null for the fallback in the
            // return.
            if (brush == null)
            {
                ApplicationTheme theme = FrameworkApplication.ApplicationTheme;

                if (theme == ApplicationTheme.Dark)
                {
                    cachedForeground = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(StringResourceDecoder.Decrypt("\uE0FC\uE099\uE099\uE099\uE0EE\uE099\uE0EE\uE099\uE0EE", 57541)));
                }

                if (FrameworkApplication.ApplicationTheme == ApplicationTheme.Default)
                {
                    cachedForeground = new SolidColorBrush(SystemColors.ControlTextColor);
                }
            }

            return cachedForeground ?? (cachedForeground = new SolidColorBrush(SystemColors.ControlTextColor));
        }
    }
}

public abstract class BaseGalleryItem<T> : BaseGalleryItem where T : ICommandDescriptor, new()
{
    private readonly T _command;

    protected BaseGalleryItem()
    {
        // Each gallery item owns its own command, created before its caption, description and
        // category are read.
        _command = new();
        Text = _command.Caption;
        Icon = GetImage();
        Tooltip = _command.Description;
        Group = _command.Category;
    }

    protected BaseGalleryItem(string text, object icon = null, string tooltip = "", string group = "") : base(text, icon, tooltip, group)
    {
        // The explicit text and icon are kept, but the command is still created so that a click
        // can run it.
        _command = new();
    }

    protected BaseGalleryItem(string text, string imagePath = "", string tooltip = "", string group = "") : base(text, imagePath, tooltip, group)
    {
        _command = new();
    }

    protected override void OnClick()
    {
        _command.Execute();
    }

    /// <summary>
    /// Any exception while building the bitmap yields null, so the entry has no icon instead of
    /// failing construction.
    /// </summary>
    private ImageSource GetImage()
    {
        try
        {
            BitmapImage image = new();

            image.BeginInit();

            image.UriSource = _command.IconId.ToImage(32);

            image.EndInit();

            return image;
        }
        catch
        {
            return default;
        }
    }
}
