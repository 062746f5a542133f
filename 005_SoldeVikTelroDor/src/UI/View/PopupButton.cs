using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// A toggle button that shows the content nested in it in a popup below it while it is checked (the views' other units,
    /// field list and spatial reference info buttons); PopupOpened and PopupClosed tell when the popup shows and hides.
    /// </summary>
    [ContentProperty(nameof(PopupContent))]
    public class PopupButton : ToggleButton
    {
        private readonly Popup _popup;

        public PopupButton()
        {
            _popup = new Popup { PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
            _popup.Opened += (_, _) => PopupOpened?.Invoke(this, EventArgs.Empty);
            _popup.Closed += (_, _) =>
            {
                IsChecked = false;
                PopupClosed?.Invoke(this, EventArgs.Empty);
            };
        }

        public event EventHandler PopupOpened;

        public event EventHandler PopupClosed;

        public UIElement PopupContent
        {
            get => _popup.Child;
            set => _popup.Child = value;
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            _popup.IsOpen = true;
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            _popup.IsOpen = false;
        }
    }
}
