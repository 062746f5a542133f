// Stand-in for the global mouse and keyboard hook library: the machine-wide events a subscriber listens to.
// No system hook is installed here (the host machine's input devices are not rebuilt): a subscriber is never called.
using System;
using System.Windows.Forms;

namespace Gma.System.MouseKeyHook
{
    public interface IKeyboardMouseEvents : IDisposable
    {
        event KeyEventHandler KeyDown;
        event EventHandler<MouseEventExtArgs> MouseMoveExt;
        event EventHandler<MouseEventExtArgs> MouseDownExt;
    }

    public class MouseEventExtArgs : MouseEventArgs
    {
        public MouseEventExtArgs(MouseButtons buttons, int clicks, int x, int y, int delta)
            : base(buttons, clicks, x, y, delta)
        {
        }

        public bool Handled { get; set; }
    }

#pragma warning disable CS0067
    public static class Hook
    {
        public static IKeyboardMouseEvents GlobalEvents() => new GlobalEventFacade();

        private sealed class GlobalEventFacade : IKeyboardMouseEvents
        {
            public event KeyEventHandler KeyDown;
            public event EventHandler<MouseEventExtArgs> MouseMoveExt;
            public event EventHandler<MouseEventExtArgs> MouseDownExt;

            public void Dispose()
            {
                KeyDown = null;
                MouseMoveExt = null;
                MouseDownExt = null;
            }
        }
    }
}
