/*
 * Shows a color-sampling tool. Invoke opens a topmost EyeDropperWindow bound to a new
 * EyeDropperViewModel, and the window's Loaded event starts a selection. A selection covers every
 * monitor with a topmost overlay carrying a custom cursor and subscribes the shared
 * ScreenColorPicker's hooks. A picked color, a view-model request or the window closing ends the
 * selection by unsubscribing the hooks and closing the overlays. Closing the window detaches most
 * handlers and clears IsChecked, which allows the next Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.Tools.EyeDropper.Resources;
using SoldeVik.TelroDor.Utilities;
using Color = System.Windows.Media.Color;
using Rectangle = System.Drawing.Rectangle;
using WinFormsScreen = System.Windows.Forms.Screen;
using ColorPickerWindow = SoldeVik.TelroDor.UI.View.EyeDropper.ColorPickerWindow;

namespace SoldeVik.TelroDor.UI.Tools.EyeDropper
{
    /// <summary>
    /// IsChecked is not stored here; it mirrors the shared picker's IsActive, so any other holder
    /// of that picker sees the same state.
    /// </summary>
    public sealed class EyeDropperItem : BaseCommandItem, IToolStatus, ICommandDescriptor, INotifyPropertyChanged
    {
        private readonly ScreenColorPicker colorPicker;
        private Window pickerWindow;
        private EyeDropperViewModel viewModel;
        private Cursor cursor;
        private readonly IList<Window> overlayWindows = new List<Window>();

        public override bool IsChecked
        {
            get => this.colorPicker.IsActive;
            protected set => this.colorPicker.IsActive = value;
        }

        public EyeDropperItem()
        {
            // The picker comes from XtSingleton, and StateChanged is subscribed for the item's
            // whole lifetime; Dispose removes that subscription.
            this.colorPicker = XtSingleton<ScreenColorPicker>.Instance;
            this.colorPicker.StateChanged += new EventHandler(this.OnPickerSelectionFinished);
            this.ID = nameof(EyeDropperItem);
            this.Caption = "";
            this.Description = "";
        }

        protected override Task Invoke()
        {
            // An active session returns at once, so repeated clicks never open a second window or
            // add duplicate handlers.
            if (this.IsChecked)
                return Task.CompletedTask;
            StatisticsManager.IncreaseValue(this.ID, StatisticsPropertyType.Click);
            this.colorPicker.ColorSelected += new EventHandler<System.Drawing.Color>(this.OnColorSelected);
            this.viewModel = new EyeDropperViewModel(this.colorPicker);
            this.viewModel.RequestSelectColor += new EventHandler(this.OnRestartRequested);
            this.viewModel.RequestEditColor += new EventHandler<Color>(this.OnColorApplied);
            this.viewModel.RequestSaveColor += new EventHandler<Color>(this.OnSelectedColorChanged);
            this.viewModel.RequestHelp += new EventHandler(this.OnSelectionFinished);
            this.pickerWindow = new EyeDropperWindow
            {
                DataContext = this.viewModel,
                Topmost = true
            };
            this.pickerWindow.Loaded += new RoutedEventHandler(this.OnWindowLoaded);
            this.pickerWindow.MouseEnter += new MouseEventHandler(this.OnWindowMouseEnter);
            this.pickerWindow.MouseLeave += new MouseEventHandler(this.OnWindowMouseLeave);
            this.pickerWindow.Closing += new CancelEventHandler(this.OnWindowClosing);
            this.pickerWindow.Closed += new EventHandler(this.OnWindowClosed);
            // IsChecked is set before Show so that handlers gated on IsChecked already pass once
            // the window starts raising events.
            this.IsChecked = true;
            this.pickerWindow.Show();
            return Task.CompletedTask;
        }

        protected override void Dispose()
        {
            this.colorPicker.StateChanged -= new EventHandler(this.OnPickerSelectionFinished);
            base.Dispose();
        }

        private void OnPickerSelectionFinished(object a, System.EventArgs b)
        {
            // Raises PropertyChanged whenever the picker's state changes, so bindings re-read
            // values such as IsChecked.
            this.OnPropertyChanged("");
        }

        /// <summary>
        /// Handles the view model's RequestSelectColor. It starts a new selection on the view
        /// model's Tool, but only while a session is active and the sender is an
        /// EyeDropperViewModel.
        /// </summary>
        private void OnRestartRequested(object a, System.EventArgs b)
        {
            if (!this.IsChecked)
                return;
            EyeDropperViewModel eyeDropperViewModel = a as EyeDropperViewModel;
            if (eyeDropperViewModel == null)
                return;
            this.StartSelection(eyeDropperViewModel.Tool);
        }

        /// <summary>
        /// Ends the selection as soon as the picker reports a color. It then brings the tool window
        /// back to the front, because the overlays that held focus are now closed.
        /// </summary>
        private void OnColorSelected(object a, System.Drawing.Color b)
        {
            ScreenColorPicker picker = a as ScreenColorPicker;
            if (picker == null)
                return;
            Log.Debug("");
            this.FinishSelection(picker);
            if (this.pickerWindow != null)
            {
                this.pickerWindow.Focus();
                this.pickerWindow.Activate();
            }
        }

        private void StartSelection(ScreenColorPicker picker)
        {
            this.ShowOverlayWindows();
            picker.SubscribeHooks();
        }

        private void FinishSelection(ScreenColorPicker picker)
        {
            picker.UnsubscribeHooks();
            this.CloseWindows();
        }

        /// <summary>
        /// Handles RequestEditColor by opening the application's color picker preset to the color.
        /// The view model is updated only when the awaited result is true; false or null leaves it
        /// unchanged.
        /// </summary>
        private async void OnColorApplied(object a, Color b)
        {
            if (!this.IsChecked)
                return;
            IColorPicker picker = ColorPickerLocator.GetColorPicker(Application.Current);
            bool? restored = await picker.SelectColorAsync(b);
            if (restored == true)
                this.viewModel.Color = picker.SelectedColor;
        }

        /// <summary>
        /// Handles RequestSaveColor by passing the color straight to the application's color
        /// picker.
        /// </summary>
        private void OnSelectedColorChanged(object a, Color b)
        {
            if (!this.IsChecked)
                return;
            ColorPickerLocator.GetColorPicker(Application.Current).SetColor(b);
        }

        /// <summary>
        /// Handles RequestHelp. It only ends the current selection and leaves the tool window open.
        /// </summary>
        private void OnSelectionFinished(object a, System.EventArgs b)
        {
            EyeDropperViewModel eyeDropperViewModel = a as EyeDropperViewModel;
            if (eyeDropperViewModel == null)
                return;
            this.FinishSelection(eyeDropperViewModel.Tool);
        }

        /// <summary>
        /// The scale converts physical pixels to WPF units. For example, a 3840-pixel-wide primary
        /// screen reported as 1920 units gives 2, so a monitor starting at pixel 3840 is placed at
        /// Left 1920. The larger of the width and height ratios is used.
        /// </summary>
        private void ShowOverlayWindows()
        {
            Rectangle bounds = WinFormsScreen.PrimaryScreen.Bounds;
            double widthScale = bounds.Width / SystemParameters.PrimaryScreenWidth;
            bounds = WinFormsScreen.PrimaryScreen.Bounds;
            double scale = Math.Max(widthScale, bounds.Height / SystemParameters.PrimaryScreenHeight);
            this.cursor = new Cursor(new System.IO.MemoryStream(EyeDropperResources.PickColor));
            WinFormsScreen[] screens = WinFormsScreen.AllScreens;
            for (int i = 0; i < screens.Length; i++)
            {
                WinFormsScreen screen = screens[i];
                Rectangle screenBounds = screen.Bounds;
                ColorPickerWindow overlay = new ColorPickerWindow
                {
                    Left = screenBounds.Left / scale,
                    Top = screenBounds.Top / scale,
                    Width = screenBounds.Width / scale,
                    Height = screenBounds.Height / scale,
                    Cursor = this.cursor,
                    Topmost = true
                };
                overlay.Show();
                // Maximizing after Show makes each overlay fill the monitor its Left and Top
                // placed it on.
                overlay.WindowState = WindowState.Maximized;
                this.overlayWindows.Add(overlay);
            }
            if (this.pickerWindow != null)
            {
                // Toggling Topmost lifts the tool window back above the topmost overlays created
                // after it.
                this.pickerWindow.Topmost = false;
                this.pickerWindow.Topmost = true;
            }
        }

        /// <summary>
        /// Closes all overlays and empties the list, so the next selection starts fresh. It also
        /// disposes the cursor built from the embedded resource, which ShowOverlayWindows recreates
        /// each time.
        /// </summary>
        private void CloseWindows()
        {
            foreach (Window overlay in (IEnumerable<Window>) this.overlayWindows)
                overlay.Close();
            this.overlayWindows.Clear();
            if (this.cursor != null)
                this.cursor.Dispose();
            this.cursor = (Cursor) null;
        }

        private void OnWindowLoaded(object a, RoutedEventArgs b)
        {
            this.StartSelection(this.colorPicker);
        }

        /// <summary>
        /// While the mouse is over the tool window, picking is suppressed, so clicks on its own
        /// buttons do not sample a color.
        /// </summary>
        private void OnWindowMouseEnter(object a, MouseEventArgs b)
        {
            this.colorPicker.PreventSelection = true;
        }

        private void OnWindowMouseLeave(object a, MouseEventArgs b)
        {
            this.colorPicker.PreventSelection = false;
        }

        /// <summary>
        /// Ending the selection while the window is closing ensures that no hooks or overlays
        /// outlive it.
        /// </summary>
        private void OnWindowClosing(object a, CancelEventArgs b)
        {
            this.FinishSelection(this.colorPicker);
        }

        private void OnWindowClosed(object a, EventArgs b)
        {
            // Detaches the handlers added in Invoke and releases the view model and window, so the
            // next Invoke builds new ones. Statistics for the session are committed here.
            this.colorPicker.ColorSelected -= new EventHandler<System.Drawing.Color>(this.OnColorSelected);
            this.viewModel.RequestSelectColor -= new EventHandler(this.OnRestartRequested);
            this.viewModel.RequestEditColor -= new EventHandler<Color>(this.OnColorApplied);
            this.viewModel.RequestSaveColor -= new EventHandler<Color>(this.OnSelectedColorChanged);
            this.IsChecked = false;
            StatisticsManager.CommitProperties(this.ID, false, Array.Empty<StatisticsPropertyType>());
            this.viewModel = null;
            this.pickerWindow = null;
        }
    }
}
