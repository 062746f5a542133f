/*
 * Holds the color picked by a tool for a WPF view and turns user actions into request events. The
 * constructor subscribes one handler to both of the tool's color events; it converts each
 * System.Drawing color into a WPF color and stores it through SetProperty. The three commands are
 * built once, on first access, and can execute only while the tool is not active. Each command
 * raises its request event, or does nothing if no one listens. Dispose detaches the handlers.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels.EyeDropper
{
    public class EyeDropperViewModel : BaseViewModel, IDisposable
    {
        private const int _helpId = 16710;

        public EyeDropperViewModel(Tool tool) : base()
        {
            _tool = tool;
            // The tool's events keep a reference to this instance until Dispose removes both
            // handlers, so the same pair must be removed there.
            _tool.ColorChanged += new global::System.EventHandler<global::System.Drawing.Color>(OnColorChanged);
            _tool.PickerColorChanged += new global::System.EventHandler<global::System.Drawing.Color>(OnColorChanged);
        }

        public Tool Tool
        {
            get => _tool;
        }

        public Color Color
        {
            get => _color;
            set => SetProperty(ref _color, value);
        }

        public ICommand SelectCommand
        {
            get
            {
                if (this._selectCommand == null)
                {
                    this._selectCommand = new RelayCommand(_ =>
                    {
                        // Copying the delegate to a local means an unsubscribe between the null
                        // check and the call cannot leave a null to invoke.
                        var handler = RequestSelectColor;
                        if (handler == null)
                        {
                            return;
                        }

                        handler(this, EventArgs.Empty);
                    }, _ =>
                    {
                        // While the tool is active, all three commands report that they cannot
                        // execute.
                        return !this._tool.Active;
                    });
                }

                return this._selectCommand;
            }
        }

        public ICommand EditCommand
        {
            get
            {

                if (this._editCommand == null)
                {
                    this._editCommand = new RelayCommand(_ =>
                    {
                        var handler = RequestEditColor;
                        if (handler == null)
                        {
                            return;
                        }

                        // Passes the current WPF Color, not the raw tool color, so any listener
                        // gets the adjusted components.
                        handler(this, this.Color);
                    }, _ =>
                    {
                        return !this._tool.Active;
                    });
                }

                return this._editCommand;
            }
        }

        public ICommand SaveCommand
        {
            get
            {

                if (this._saveCommand == null)
                {
                    this._saveCommand = new RelayCommand(_ =>
                    {
                        var handler = RequestSaveColor;
                        if (handler == null)
                        {
                            return;
                        }

                        handler(this, this.Color);
                    }, _ =>
                    {
                        return !this._tool.Active;
                    });
                }

                return this._saveCommand;
            }
        }

        public event EventHandler RequestSelectColor;

        public event EventHandler<Color> RequestEditColor;

        public event EventHandler<Color> RequestSaveColor;

        public event EventHandler RequestHelp;

        public int HelpId => _helpId;

        /// <summary>
        /// RequestHelp listeners are notified first, but the help page for HelpId is shown whether
        /// or not anyone listens.
        /// </summary>
        public void ShowHelp()
        {
            var handler = RequestHelp;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }

            HelpManager.Instance.ShowHelp(null, HelpId);
        }

        private void OnColorChanged(object sender, global::System.Drawing.Color newColor)
        {
            // update my color
            Color = Color.FromArgb(newColor.A, GetColor(newColor.R), GetColor(newColor.G), GetColor(newColor.B));
        }

        /// <summary>
        /// Bumps components from 128 to 254 up by one and leaves the rest alone: 200 becomes 201,
        /// while 255 and anything from 0 to 127 stay as given, so the result never overflows a
        /// byte.
        /// </summary>
        private byte GetColor(byte colorComponent)
        {
            if (colorComponent > 127)
            {
                if (colorComponent < 255)
                {
                    return (byte)(colorComponent + 1);
                }
                else
                {
                    return colorComponent;
                }
            }

            return colorComponent;
        }

        #region IDisposable Support

        private bool _isDisposed = false;
        private Color _color;
        private ICommand _selectCommand;
        private ICommand _editCommand;
        private ICommand _saveCommand;
        private readonly Tool _tool;

        /// <summary>
        /// The flag makes a second Dispose a no-op; with disposing false only the flag is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._isDisposed)
            {
                if (disposing)
                {
                    // Removing with a new delegate works because delegates with the same target
                    // and method compare equal.
                    _tool.ColorChanged -= new global::System.EventHandler<global::System.Drawing.Color>(OnColorChanged);
                    _tool.PickerColorChanged -= new global::System.EventHandler<global::System.Drawing.Color>(OnColorChanged);
                }

                this._isDisposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        #endregion
    }
}
