/*
 * Lets a user pick a color from anywhere on the screen by sampling the pixel under the mouse.
 * SubscribeHooks installs global keyboard and mouse hooks. Each mouse move reads the pixel under
 * the cursor into CurrentColor and raises ColorChanged. A left click stores the pixel in
 * SelectedColor and raises ColorSelected, and Escape raises ColorSelected with transparent black.
 * UnsubscribeHooks detaches and disposes the hook. Every pixel read goes through GetColorAtPoint,
 * which copies one screen pixel into a shared 1x1 bitmap.
 */
using Gma.System.MouseKeyHook;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SoldeVik.TelroDor.Logging;

namespace SoldeVik.TelroDor.Internal
{
    public sealed class ScreenColorPicker
    {
        /// <summary>
        /// GDI SRCCOPY raster operation, which copies source pixels into the destination unchanged.
        /// </summary>
        private const int SrcCopy = 0x00CC0020;

        /// <summary>
        /// One-pixel 32-bit ARGB buffer shared by every GetColorAtPoint call, so it is allocated
        /// once instead of on each mouse move.
        /// </summary>
        private static readonly Bitmap pixelBuffer = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

        /// <summary>
        /// P/Invoke to GDI block transfer, used to copy a 1x1 region from the screen device context
        /// into the buffer's device context.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, int rop);

        private EventHandler stateChanged;
        public event EventHandler StateChanged
        {
            // Lock-free add: it combines the handler into a copy of the current delegate and
            // stores the copy only if the field still holds the value that was read. Otherwise
            // another thread changed the field, and the loop retries with the fresh value. The
            // same pattern guards every add and remove of the three events.
            add
            {
                EventHandler a, b;
                do
                {
                    a = stateChanged;
                    b = a;
                    b += value;
                }
                while (a != System.Threading.Interlocked.CompareExchange(ref stateChanged, b, a));
            }
            remove
            {
                EventHandler a, b;
                do
                {
                    a = stateChanged;
                    b = a;
                    b -= value;
                }
                while (a != System.Threading.Interlocked.CompareExchange(ref stateChanged, b, a));
            }
        }

        /// <summary>
        /// Raised on a left click with the sampled pixel, and on Escape with transparent black.
        /// </summary>
        private EventHandler<Color> colorSelected;
        public event EventHandler<Color> ColorSelected
        {
            add
            {
                EventHandler<Color> a, b;
                do
                {
                    a = colorSelected;
                    b = a;
                    b += value;
                }
                while (a != System.Threading.Interlocked.CompareExchange(ref colorSelected, b, a));
            }
            remove
            {
                EventHandler<Color> a, b;
                do
                {
                    a = colorSelected;
                    b = a;
                    b -= value;
                }
                while (a != System.Threading.Interlocked.CompareExchange(ref colorSelected, b, a));
            }
        }

        /// <summary>
        /// Raised on each hooked mouse move.
        /// </summary>
        private EventHandler<Color> colorChanged;
        public event EventHandler<Color> ColorChanged
        {
            add
            {
                EventHandler<Color> a, b;
                do
                {
                    a = colorChanged;
                    b = a;
                    b += value;
                }
                while (a != System.Threading.Interlocked.CompareExchange(ref colorChanged, b, a));
            }
            remove
            {
                EventHandler<Color> a, b;
                do
                {
                    a = colorChanged;
                    b = a;
                    b -= value;
                }
                while (a != System.Threading.Interlocked.CompareExchange(ref colorChanged, b, a));
            }
        }

        /// <summary>
        /// Non-null exactly while the hooks are subscribed; it backs IsSelectionActive and stops a
        /// second subscription.
        /// </summary>
        private IKeyboardMouseEvents hook;

        private bool isActive = false;
        public bool IsActive
        {
            get => isActive;
            // Raises StateChanged on every assignment, even when the value is unchanged; it is not
            // linked to the hook state.
            set
            {
                isActive = value;

                if (stateChanged != null)
                {
                    stateChanged(this, new EventArgs());
                }
            }
        }

        private Color currentColor;
        public Color CurrentColor
        {
            get => currentColor;
            set
            {
                currentColor = value;
            }
        }

        private Color selectedColor;
        public Color SelectedColor
        {
            get => selectedColor;
            set => selectedColor = value;
        }

        /// <summary>
        /// When true, mouse moves report transparent black instead of sampling and clicks are
        /// ignored; Escape still raises ColorSelected.
        /// </summary>
        private bool preventSelection;
        public bool PreventSelection
        {
            get => preventSelection;
            set => preventSelection = value;
        }

        public bool IsSelectionActive => hook != null;

        public void SubscribeHooks()
        {
            Logger.Debug(@"Sketchpad color selection");

            // Repeated calls do nothing, so the handlers are never attached twice.
            if (hook != null)
            {
                return;
            }

            Logger.Debug(@"Sketchpad color selection hooks");

            // The hooks are global, so events arrive for input in any window, not only this
            // application's.
            hook = Hook.GlobalEvents();
            hook.KeyDown += OnKeyDown;
            hook.MouseMoveExt += OnMouseMove;
            hook.MouseDownExt += OnMouseDown;

            Logger.Debug(@"Sketchpad color selection stopped");
        }

        public void UnsubscribeHooks()
        {
            Logger.Debug(@"Sketchpad color selection");

            if (hook == null)
            {
                return;
            }

            Logger.Debug(@"Sketchpad color selection stopped");

            hook.KeyDown -= OnKeyDown;
            hook.MouseMoveExt -= OnMouseMove;
            hook.MouseDownExt -= OnMouseDown;

            // Disposing after detaching the handlers removes the hook, and clearing the field lets
            // SubscribeHooks install a new one.
            hook.Dispose();
            hook = null;

            Logger.Debug(@"Sketchpad color selection hooks removed");
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape reports alpha-0 black as the selection and leaves SelectedColor
                // unchanged.
                Color color = Color.FromArgb(0, 0, 0, 0);

                // Suppressing keeps the Escape press from reaching the focused application.
                e.SuppressKeyPress = true;
                SetAndInvokeColorSelected(color);
            }
        }

        private void OnMouseMove(object sender, MouseEventExtArgs e)
        {
            Color color = PreventSelection ? Color.FromArgb(0, 0, 0, 0) : GetColorAtPoint(e.Location);
            Logger.Debug($"Move > {color}");
            Update(color);
        }

        private void OnMouseDown(object sender, MouseEventExtArgs e)
        {
            if (PreventSelection)
            {
                return;
            }

            Logger.Debug(e.Button.ToString());

            // Right and middle clicks pass through to the window under the cursor.
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }

            Logger.Debug(@"Left Click");

            Color color = GetColorAtPoint(e.Location);
            Logger.Debug($"GetColor > {color}");

            // Marking the click handled swallows it, so the window under the cursor doesn't
            // receive the pick click.
            e.Handled = true;

            SelectedColor = color;
            SetAndInvokeColorSelected(color);
        }

        private void Update(Color color)
        {
            // CurrentColor is set before the event fires, so handlers that read the property see
            // the new color.
            CurrentColor = color;
            if (colorChanged == null)
                return;
            colorChanged(this, color);
        }

        private void SetAndInvokeColorSelected(Color color)
        {
            CurrentColor = color;
            if (colorSelected == null)
                return;
            colorSelected(this, color);
        }

        /// <summary>
        /// Hook coordinates are screen coordinates and are used directly as the source offset; for
        /// p = (100, 50), the desktop pixel at x=100, y=50 lands at (0, 0) of the buffer.
        /// </summary>
        public static Color GetColorAtPoint(Point p)
        {
            // A handle of IntPtr.Zero gives a Graphics over the whole desktop.
            using (Graphics gfxScreen = Graphics.FromHwnd(IntPtr.Zero))
            using (Graphics gfxBmpContext = Graphics.FromImage(pixelBuffer))
            {
                IntPtr h = gfxScreen.GetHdc();
                BitBlt(gfxBmpContext.GetHdc(), 0, 0, 1, 1, h, p.X, p.Y, SrcCopy);

                // The bitmap's device context must be released before GetPixel reads the pixel.
                gfxBmpContext.ReleaseHdc();

                gfxScreen.ReleaseHdc();

                Color color = pixelBuffer.GetPixel(0, 0);

                return color;
            }
        }
    }
}
