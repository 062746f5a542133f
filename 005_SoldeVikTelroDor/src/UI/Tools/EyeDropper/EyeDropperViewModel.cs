/*
 * Connects a screen color picker tool to a WPF view. Each color the tool reports, whether changed
 * or selected, is converted from System.Drawing to System.Windows.Media form and stored in the
 * bindable Color property. The view triggers lazily built commands that raise request events
 * carrying the current color, and the actual select, edit and save work is left to whoever
 * subscribes. Dispose detaches the tool handlers so the tool stops calling into this view-model.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.EyeDropper
{
    public sealed class EyeDropperViewModel : BaseViewModel, IDisposable
    {
        private const int _helpId = 16710;
        private Internal.ScreenColorPicker _tool;
        private System.Windows.Media.Color _color;
        private ICommand _selectCommand;
        private ICommand _editCommand;
        private ICommand _saveCommand;
        private bool _isDisposed = false;

        public event EventHandler RequestSelectColor;

        public event EventHandler<System.Windows.Media.Color> RequestEditColor;

        public event EventHandler<System.Windows.Media.Color> RequestSaveColor;

        public event EventHandler RequestHelp;
        

        /// <summary>
        /// The tool must not be null. Both of its events feed the same handler, so a changed color
        /// and a selected color update Color the same way.
        /// </summary>
        public EyeDropperViewModel(Internal.ScreenColorPicker tool)
        {
            this._tool = tool;

            this._tool.ColorChanged += this.OnColorChanged;
            this._tool.ColorSelected += this.OnColorChanged;
        }


        /// <summary>
        /// Gets the tool managed by this view-model.
        /// </summary>
        public Internal.ScreenColorPicker Tool
        {
            get { return _tool; }
        }


        /// <summary>
        /// Gets or sets the RGBA color.
        /// </summary>
        public System.Windows.Media.Color Color
        {
            get { return _color; }
            set
            {
                this.SetProperty(ref _color, value, "");
            }
        }


        public ICommand SelectCommand
        {
            get
            {
                // The command is built on first access and cached, so every binding shares one
                // instance. It cannot run while the tool's selection is active.
                if (_selectCommand == null)
                {
                    _selectCommand = new RelayCommand(_ =>
                    {
                        // Copying the delegate before the null check means a subscriber removed in
                        // between cannot cause a null call.
                        EventHandler handler = RequestSelectColor;
                        if (handler == null) { return; }
                        handler(this, System.EventArgs.Empty);
                    }, _ => !_tool.IsSelectionActive);
                }
                return _selectCommand;
            }
        }


        public ICommand EditCommand
        {
            get
            {
                if (_editCommand == null)
                {
                    _editCommand = new RelayCommand(_ =>
                    {
                        EventHandler<System.Windows.Media.Color> handler = RequestEditColor;
                        if (handler == null) { return; }
                        handler(this, this.Color);
                    }, _ => !_tool.IsSelectionActive);
                }
                return _editCommand;
            }
        }


        public ICommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                {
                    // Unlike select and edit, saving stays enabled even while a selection is
                    // active.
                    _saveCommand = new RelayCommand(_ =>
                    {
                        EventHandler<System.Windows.Media.Color> handler = RequestSaveColor;
                        if (handler == null) { return; }
                        handler(this, this.Color);
                    }, _ => true);
                }
                return _saveCommand;
            }
        }


        public int HelpId
        {
            get { return _helpId; }
        }


        /// <summary>
        /// Subscribers are notified first, and then the localized help for HelpId opens whether or
        /// not anyone listened.
        /// </summary>
        public void ShowHelp()
        {
            EventHandler handler = RequestHelp;
            if (handler != null)
                handler(this, System.EventArgs.Empty);
            LocalizedHelpProvider.Instance.ShowHelp(null, this.HelpId);
        }


        /// <summary>
        /// Alpha passes through unchanged; only the red, green and blue channels go through
        /// GetColor.
        /// </summary>
        private void OnColorChanged(object sender, System.Drawing.Color newColor)
        {
            this.Color = System.Windows.Media.Color.FromArgb(
                newColor.A,
                GetColor(newColor.R),
                GetColor(newColor.G),
                GetColor(newColor.B));
        }


        private static byte GetColor(byte colorComponent)
        {
            // Values up to 127 (255/2 in integer division), and 255 itself, are kept as they are.
            // Values from 128 to 254 are raised by one, so 200 becomes 201 and 254 becomes 255,
            // and the byte never overflows.
            return (colorComponent <= 255 / 2 || colorComponent >= 255) ? colorComponent : (byte)(colorComponent + 1);
        }


        public void Dispose()
        {
            // The flag makes a second call return at once without touching the tool again.
            if (_isDisposed)
                return;

            _tool.ColorChanged -= this.OnColorChanged;
            _tool.ColorSelected -= this.OnColorChanged;
            _isDisposed = true;
        }
    }
}
