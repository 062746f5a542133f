/*
 * A radio button that can hide its content part and show only its icon, so that a panel can make
 * it narrower. It looks up the icon and content parts by name when the template is applied. The
 * size methods use the desired sizes of those parts plus Padding.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.View
{
    [TemplatePart(Name = PART_Icon, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = PART_Content, Type = typeof(ContentPresenter))]
    public class MenuRadioButton : RadioButton, IExpandable
    {
        #region Templateparts & corresponding fields
        protected const string PART_Icon = "PART_Icon";
        protected const string PART_Content = "PART_Content";

        private FrameworkElement _iconPart;
        private ContentPresenter _contentPart;
        #endregion
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _iconPart = Template.FindName(PART_Icon, this) as FrameworkElement;

            _contentPart = Template.FindName(PART_Content, this) as ContentPresenter;
        }

        /// <summary>
        /// Returns the icon-only size. Like GetMaxSize, it relies on OnApplyTemplate having found
        /// both parts, whereas Collapse and Expand skip a missing content part.
        /// </summary>
        public Size GetMinSize()
        {
            var required = _iconPart.DesiredSize;
            var margins = this.Padding;
            double hMargin = margins.Left + margins.Right;
            margins = this.Padding;
            double vMargin = margins.Top + margins.Bottom;
            required.Width += hMargin;
            required.Height += vMargin;
            return required;
        }

        /// <summary>
        /// Makes the content visible only long enough to read its desired size, then restores its
        /// previous visibility. Example: padding of 4 on each side, a 16x16 icon and 50x20 content
        /// give 74 by 28.
        /// </summary>
        public Size GetMaxSize()
        {
            var visibility = _contentPart.Visibility;
            var iconSize = _iconPart.DesiredSize;
            _contentPart.Visibility = Visibility.Visible;
            var contentSize = _contentPart.DesiredSize;
            _contentPart.Visibility = visibility;
            var margins = this.Padding;
            double width = margins.Left + margins.Right;
            margins = this.Padding;
            double height = margins.Top + margins.Bottom;
            return new Size(width + iconSize.Width + contentSize.Width, height + Math.Max(iconSize.Height, contentSize.Height));
        }

        public void Collapse()
        {
            if (_contentPart != null) _contentPart.Visibility = Visibility.Collapsed;
        }

        public void Expand()
        {
            if (_contentPart != null) _contentPart.Visibility = Visibility.Visible;
        }
    }
}
