using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Wraps a Popup and a target element so that opening captures the mouse to the target's
    /// subtree, and clicks, lost capture or the target hiding close it again. Each close or
    /// recapture can be vetoed by the target if it implements IPopupCloseRules.
    /// </summary>
    internal sealed class PopupHost : IOpenableWindow, IDisposable
    {
        /// <summary>
        /// Cleared on every open and close, and set by mouse movement over the popup's own
        /// PlacementTarget; left-button presses on the target can close the popup only once this is
        /// true.
        /// </summary>
        private bool targetMouseMoved;
        private FrameworkElement placementTarget;
        private Popup popup;

        public event EventHandler Opened2;

        public event EventHandler Closed2;

        /// <summary>
        /// Both arguments must be non-null or ArgumentNullException is thrown. StaysOpen is forced
        /// to true so the Popup never closes itself, leaving closing to this class's handlers. The
        /// MouseMove hook is attached only if the popup already has a PlacementTarget here; one
        /// assigned later gets no hook, so targetMouseMoved stays false.
        /// </summary>
        public PopupHost(Popup popup, FrameworkElement placementTarget, bool useMenuAnimation = true)
        {
            if (popup == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 62510));
            if (placementTarget == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 61734));
            Popup = popup;
            PlacementTarget = placementTarget;
            Popup.Opened += OnPopupOpened;
            Popup.Closed += OnPopupClosed;
            Popup.StaysOpen = true;
            if (useMenuAnimation)
                Popup.PopupAnimation = SystemParameters.MenuPopupAnimation;
            PlacementTarget.MouseLeftButtonUp += OnTargetMouseLeftButtonUp;
            PlacementTarget.IsVisibleChanged += OnTargetIsVisibleChanged;
            PlacementTarget.MouseLeftButtonDown += OnTargetMouseLeftButtonDown;
            PlacementTarget.MouseDown += OnTargetMouseDown;
            PlacementTarget.LostMouseCapture += OnTargetLostMouseCapture;
            if (Popup.PlacementTarget != null)
                Popup.PlacementTarget.MouseMove += OnPopupTargetMouseMove;
        }

        public bool IsOpen
        {
            get
            {
                return Popup.IsOpen;
            }
            // Capture is taken before the popup opens, so the first click after opening already
            // routes to the target. On close, capture is released only if the target still owns
            // it, so capture held by another element is left alone.
            set
            {
                if (value)
                {
                    targetMouseMoved = false;
                    Mouse.Capture(PlacementTarget, CaptureMode.SubTree);
                    Popup.IsOpen = true;
                }
                else
                {
                    targetMouseMoved = false;
                    Popup.IsOpen = false;
                    if (Mouse.Captured == PlacementTarget)
                        Mouse.Capture(null);
                }
            }
        }

        protected FrameworkElement PlacementTarget
        {
            get
            {
                return placementTarget;
            }
            private set
            {
                placementTarget = value;
            }
        }

        protected Popup Popup
        {
            get
            {
                return popup;
            }
            private set
            {
                popup = value;
            }
        }

        /// <summary>
        /// Closes first, while PlacementTarget is still set, because the IsOpen setter compares
        /// Mouse.Captured against it. It then removes the same handlers the constructor attached
        /// and clears both references.
        /// </summary>
        public void Dispose()
        {
            IsOpen = false;
            PlacementTarget.MouseLeftButtonUp -= OnTargetMouseLeftButtonUp;
            PlacementTarget.IsVisibleChanged -= OnTargetIsVisibleChanged;
            PlacementTarget.MouseLeftButtonDown -= OnTargetMouseLeftButtonDown;
            PlacementTarget.MouseDown -= OnTargetMouseDown;
            PlacementTarget.LostMouseCapture -= OnTargetLostMouseCapture;
            PlacementTarget = null;
            if (Popup.PlacementTarget != null)
                Popup.PlacementTarget.MouseMove -= OnPopupTargetMouseMove;
            Popup.Opened -= OnPopupOpened;
            Popup.Closed -= OnPopupClosed;
            Popup = null;
        }

        protected void OnOpened(EventArgs e)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot lead to invoking null.
            EventHandler handler = Opened2;
            if (handler == null)
                return;
            handler(this, e);
        }

        protected void OnClosed(EventArgs e)
        {
            EventHandler handler = Closed2;
            if (handler == null)
                return;
            handler(this, e);
        }

        private void OnPopupOpened(object sender, EventArgs e)
        {
            // Repeats the capture from the IsOpen setter, so capture is also held when the popup
            // is opened by setting Popup.IsOpen directly.
            Mouse.Capture(PlacementTarget, CaptureMode.SubTree);
            OnOpened(EventArgs.Empty);
        }

        private void OnPopupClosed(object sender, EventArgs e)
        {
            OnClosed(EventArgs.Empty);
        }

        /// <summary>
        /// Any left-button release routed to the target closes the popup, unless the target's
        /// CanCloseOnClick rejects the original source.
        /// </summary>
        private void OnTargetMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            IPopupCloseRules rules = sender as IPopupCloseRules;
            if (rules != null && !rules.CanCloseOnClick(e.OriginalSource as UIElement))
                return;
            IsOpen = false;
        }

        /// <summary>
        /// While the popup is open, capture lost by the target is taken back so that clicks keep
        /// reaching the target. ShouldRecaptureMouse can veto this for a given original source.
        /// </summary>
        private void OnTargetLostMouseCapture(object sender, MouseEventArgs e)
        {
            if (!IsOpen)
                return;
            IPopupCloseRules rules = sender as IPopupCloseRules;
            if (rules != null && !rules.ShouldRecaptureMouse((DependencyObject)e.OriginalSource))
                return;
            e.MouseDevice.Capture(PlacementTarget, CaptureMode.SubTree);
        }

        /// <summary>
        /// Every mouse-down reaching the target is marked handled. Under subtree capture, a click
        /// outside the target's subtree is reported with the target itself as OriginalSource. Only
        /// that case closes the popup; clicks inside the subtree leave it open.
        /// </summary>
        private void OnTargetMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (Mouse.Captured != PlacementTarget)
                return;
            if (e.OriginalSource != PlacementTarget)
                return;
            IsOpen = false;
        }

        /// <summary>
        /// Does nothing until the mouse has moved over the popup's PlacementTarget since opening,
        /// and does nothing while the mouse is over that element. Otherwise, if the popup is open
        /// and CanCloseOnTargetClick allows it, the popup closes and the press is consumed.
        /// </summary>
        private void OnTargetMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!targetMouseMoved)
                return;
            UIElement popupTarget = Popup.PlacementTarget;
            if (popupTarget != null && Popup.PlacementTarget.IsMouseOver)
                return;
            if (!IsOpen)
                return;
            IPopupCloseRules rules = sender as IPopupCloseRules;
            if (rules != null && !rules.CanCloseOnTargetClick(e.OriginalSource as UIElement))
                return;
            IsOpen = false;
            e.Handled = true;
        }

        /// <summary>
        /// Closes the popup when the target becomes invisible while it is open, unless
        /// CanCloseOnHide objects.
        /// </summary>
        private void OnTargetIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!IsOpen || PlacementTarget.IsVisible)
                return;
            IPopupCloseRules rules = sender as IPopupCloseRules;
            if (rules != null && !rules.CanCloseOnHide(sender as UIElement))
                return;
            IsOpen = false;
        }

        private void OnPopupTargetMouseMove(object sender, MouseEventArgs e)
        {
            targetMouseMoved = true;
        }
    }
}
