/*
 * A toggle button whose template holds an icon part and a content part, and which can hide or show
 * the content to switch between a narrow and a wide form. OnApplyTemplate caches both parts; the
 * size methods and Collapse and Expand then act on those cached parts. The size methods need both
 * parts to have been found.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.View
{
    [TemplatePart(Name = PART_Icon, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = PART_Content, Type = typeof(ContentPresenter))]
    public class MenuToggleButton : System.Windows.Controls.Primitives.ToggleButton, IExpandable
    {
        protected const string PART_Icon = "PART_Icon";
        protected const string PART_Content = "PART_Content";

        FrameworkElement _iconPart;
        ContentPresenter _contentPart;

        public override void OnApplyTemplate ()
        {
            base.OnApplyTemplate();
            // A part missing from the template, or of another type, is stored as null.
            _iconPart = GetTemplateChild(PART_Icon) as FrameworkElement;
            _contentPart = GetTemplateChild(PART_Content) as ContentPresenter;
        }

        public Size GetMinSize()
        {
            // The minimum size is the icon alone plus the button's padding on each side.
            Size s = _iconPart.DesiredSize;
            s.Height += this.Padding.Top + this.Padding.Bottom;
            s.Width += this.Padding.Left + this.Padding.Right;
            return s;
        }

        public Size GetMaxSize()
        {
            Visibility v = _contentPart.Visibility;
            _contentPart.Visibility = Visibility.Visible;
            Size s1 = _iconPart.DesiredSize;
            Size s2 = _contentPart.DesiredSize;
            double padding = 0, wth = 0;
            wth = this.Padding.Left + this.Padding.Right;
            padding = this.Padding.Top + this.Padding.Bottom;
            // Puts back the visibility the content had before this call.
            _contentPart.Visibility = v;
            // The icon and content sit side by side, so their widths add and the taller of the two
            // sets the height. With padding 4 on every side, a 16x16 icon and 40x20 content give
            // 64 by 28.
            return new Size(wth + s1.Width + s2.Width, padding + Math.Max(s1.Height, s2.Height));
        }

        public void Collapse()
        {
            // Does nothing until a template with a content part has been applied.
            if (_contentPart != null)
                _contentPart.Visibility = Visibility.Collapsed;
        }

        public void Expand()
        {
            if (_contentPart != null)
                _contentPart.Visibility = Visibility.Visible;
        }
    }
}
